/*
 * Coordinates the boss's three pigs. Each method sends one PigShow state to every pig, or to the
 * pigs at index 0 and 2, and plays the matching sound. OnEnable links each pig to the BossShoePig
 * on this object. attackI tells the SpecialStart and SpecialEnd behaviours which special attack is
 * running.
 */
using UnityEngine;

public class ThreePigMgr : MonoBehaviour
{
    /// <summary>
    /// The special attack methods use indices 0 and 2 directly, so the array needs at least three
    /// entries.
    /// </summary>
    public PigShow[] pigShows;
    public AudioClip special1Audio;
    public AudioClip special2Audio;

    public AudioClip comeAudio;
    public AudioClip provocationAuido;
    public AudioClip deadAudio;
    public AudioClip pigDeadAudio;

    private BossShoePig bossShoePig;

    [System.NonSerialized]
    public int attackI;

    private void OnEnable()
    {
        bossShoePig = GetComponent<BossShoePig>();
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetBoss(bossShoePig);
        }
    }

    public void SetComeProvocation()
    {
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetState(PigShow.ShowEnum.ComeProvocation);
        }
        SoundEffectMgr.self.SetPlayEffectAC(comeAudio);
    }

    public void SetCarProvocation()
    {
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetState(PigShow.ShowEnum.CarProvocation);
        }
        SoundEffectMgr.self.SetPlayEffectAC(provocationAuido);
    }

    public void SetHurt()
    {
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetState(PigShow.ShowEnum.Hurt);
        }
    }

    public void SetSpecialAttack1Ready()
    {
        attackI = 1;
        // Pig 0 always uses start variant 2, while pig 2 picks variant 0 or 1 with equal odds,
        // since the integer Random.Range excludes 2. Pig 1 is not touched.
        pigShows[0].SetSpecialStart(2);
        if (Random.Range(0, 2) == 0)
        {
            pigShows[2].SetSpecialStart(0);
        }
        else
        {
            pigShows[2].SetSpecialStart(1);
        }
        SoundEffectMgr.self.SetPlayEffectAC(special1Audio);
    }

    public void SetSpecialAttack2Ready()
    {
        attackI = 2;
        // The volley count is rolled before the pigs start, so it is ready when SpecialStart fires
        // the first volley.
        bossShoePig.SetSpecialAttack2Times();
        pigShows[0].SetSpecialStart(2);
        if (Random.Range(0, 2) == 0)
        {
            pigShows[2].SetSpecialStart(0);
        }
        else
        {
            pigShows[2].SetSpecialStart(1);
        }
        SoundEffectMgr.self.SetPlayEffectAC(special2Audio);
    }

    public void SetSpecialAttack(int index)
    {
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetSpecialMiddle(index);
        }
    }

    public void SetSpecialAttackEnd()
    {
        // Pig 2 always ends with variant 0, while pig 0, whose behaviour decides the follow-up,
        // picks 0 or 1 at random.
        pigShows[2].SetSpecialEnd(0);
        if (Random.Range(0, 2) == 0)
        {
            pigShows[0].SetSpecialEnd(0);
        }
        else
        {
            pigShows[0].SetSpecialEnd(1);
        }
    }

    public void SetDead()
    {
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetDead(transform);
        }
    }

    public void SetDown()
    {
        for (int i = 0; i < pigShows.Length; i++)
        {
            pigShows[i].SetState(PigShow.ShowEnum.Down);
        }
        SoundEffectMgr.self.SetPlayEffectAC(deadAudio);
        SoundEffectMgr.self.SetPlayEffectAC(pigDeadAudio);
    }
}
