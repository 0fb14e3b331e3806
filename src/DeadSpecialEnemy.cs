/*
 * Plays a special enemy's death. The dead-event effect is reset on entry and then advanced from
 * the animator state each frame. The enemy's GameObject is switched off once the clip passes a
 * tenth of its length (normalizedTime 0.1).
 */
using UnityEngine;
using DG.Tweening;
public class DeadSpecialEnemy : StateMachineBehaviour
{
    SpecialEnemy target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpecialEnemy>();
        }
        target.deadEvent.SetInit();
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Dead)
        {
            return;
        }
        if (target.deadEvent)
        {
            target.deadEvent.UpdateAnima(stateInfo);
        }

        if (stateInfo.normalizedTime >= 0.1f)
        {
            // The activeSelf check keeps SetActive(false) from being repeated on frames after the
            // object is already off.
            if (target.gameObject.activeSelf)
            {
                target.gameObject.SetActive(false);
            }
        }
    }
}
