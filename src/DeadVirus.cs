/*
 * Animator state behaviour for a virus's death clip. It finds the Virus on the animator's parent,
 * resets and then drives that virus's deadEvent while it is in Dead, and calls SetDead when the
 * clip ends.
 */
using UnityEngine;
using DG.Tweening;

public class DeadVirus : StateMachineBehaviour
{
    Virus target;
    /// <summary>
    /// Set once the death is reported, so SetDead runs only once per entry even though
    /// normalizedTime stays at or above 1 on later frames.
    /// </summary>
    bool isDead;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
        target.deadEvent.SetInit();
        isDead = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // Retries the parent lookup through OnStateEnter and skips this frame.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Virus.StateEnum.Dead) return;
        if (target.deadEvent)
        {
            target.deadEvent.UpdateAnima(stateInfo);
        }
        if (!isDead && stateInfo.normalizedTime >= 1)
        {
            isDead = true;
            target.SetDead();
        }
    }

}
