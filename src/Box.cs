/*
 * Breakable box. An attack while it is on camera and not yet dead plays its Dead animation, turns
 * off its collider, shows the optional effect and sound, and hides the object after delayHide
 * seconds.
 */
using UnityEngine;

public class Box : Biont
{
    Animator animator;

    public Transform colliderTF;
    public float delayHide; 

    public GameObject deadEffect;
    public AudioClip deadAC;

    private void Awake()
    {
        myTF = transform;
        BeInvincible = false;
        isDead = false;
        animator = GetComponentInChildren<Animator>();
    }

    public override Vector3 getbodyCenterV3()
    {
        return myTF.position;
    }

    #region 被袭击

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        WDebug.WLog("打坏箱子");

        if (!GetBeInCamera()) return;

        // isDead makes later hits ignored, so the effect, sound and hide run only once per life.
        if (isDead) return;
        animator.Play("Dead", -1, 0);
        isDead = true;
        colliderTF.gameObject.SetActive(false);
        if (deadEffect)
        {
            deadEffect.SetActive(true);
        }

        if (deadAC)
        {
            SoundEffectMgr.self.SetPlayEffectAC(deadAC);
        }

        Tool.SetCoroutine(this, () => { gameObject.SetActive(false); }, delayHide);
    }
    #endregion
}
