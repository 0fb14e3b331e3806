/*
 * Holds the flying boss in SkyIdle until FlyShootModel reports BeInFlyShootModelOver, then
 * switches it to SkyGas. The BossFly comes from the animator's parent and is cached. If it is
 * missing on an update, that frame only looks it up.
 */
using UnityEngine;

public class SkyIdleBossFly : StateMachineBehaviour
{
    BossFly target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
    }
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.SkyIdle)
        {
            return;
        }
        if (FlyShootModel.self.BeInFlyShootModelOver)
        {
            target.SetState(ObjectBase.StateEnum.SkyGas);
        }
    }


}
