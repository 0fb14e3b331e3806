/*
 * Returns a pig to Idle after its entrance taunt has played through once (normalizedTime 1). The
 * PigShow lookup on the animator's parent is retried from update. The ComeProvocation check keeps
 * a newer state from being replaced.
 */
using UnityEngine;

public class ComeProvocation : StateMachineBehaviour
{
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.ComeProvocation)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
        }
    }
}
