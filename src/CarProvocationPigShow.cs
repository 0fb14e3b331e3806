/*
 * Animator state behaviour for a pig's car taunt. Once the clip has played through, it returns the
 * pig to Idle, but only while the pig is still in CarProvocation. The PigShow on the animator's
 * parent is looked up again from update if entry missed it.
 */
using UnityEngine;

public class CarProvocationPigShow : StateMachineBehaviour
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
        if (target.curShowEnum != PigShow.ShowEnum.CarProvocation)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
        }
    }
}
