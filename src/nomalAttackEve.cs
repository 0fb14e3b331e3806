/*
 * Helpers for a child object of an Enemy. They play the attack or walk clip through SoundEffectMgr
 * and show the parent Enemy's bodyskin while that enemy is alive.
 */
using UnityEngine;

public class nomalAttackEve : MonoBehaviour
{
    public AudioClip AttackAudioClip;
    public AudioClip WalkAudioClip;

    Enemy docom()
    {
        SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
        Enemy n = transform.parent.gameObject.GetComponent<Enemy>();
        return n;
    }

    public void Enterscene()
    {
        Enemy n = transform.parent.gameObject.GetComponent<Enemy>();
        if (n && !n.isDead && n.bodyskin)
            n.bodyskin.gameObject.SetActive(true);
    }

    public void walkaudio()
    {
        if (WalkAudioClip)
        {
            SoundEffectMgr.self.SetPlayEffectAC(WalkAudioClip);
        }
    }
}
