/*
 * Holds a special enemy in its Dialog animation state for one full play of the clip, then returns
 * it to Move.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;


public class DialogSpecialEnemy : StateMachineBehaviour
{
    SpecialEnemy target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpecialEnemy>();
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // The state check keeps this behaviour inert once the enemy's logical state has already
        // changed while the clip is still playing or blending out.
        if (target.curStateType != ObjectBase.StateEnum.Dialog)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(ObjectBase.StateEnum.Move);
        }
    }
}
