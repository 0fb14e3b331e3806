/*
 * Sends a pig back to Idle once its Hurt clip has played through, unless it has already moved to
 * another state. The PigShow comes from the animator's parent and is looked up again on update if
 * missing.
 */
using UnityEngine;

public class HurtPigShow : StateMachineBehaviour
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
        if (target.curShowEnum != PigShow.ShowEnum.Hurt)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
        }
    }
}
