/*
 * Animator state behaviour for the virus's Hurt clip. It caches the parent Virus and, while that
 * virus is in Hurt, sends it back to SkyMove once the clip's normalized time reaches 1.
 */
using UnityEngine;
using DG.Tweening;

public class HurtVirus : StateMachineBehaviour
{
    Virus target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Virus.StateEnum.Hurt) return;
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Virus.StateEnum.SkyMove);
        }

    }

}
