/*
 * Runs the hurt reaction. Entry resets the optional hurtEvent and each update passes it the state
 * info. When the clip finishes, the enemy goes to GoToDead if hp is at or below zero, otherwise
 * back to Idle.
 */
using UnityEngine;

public class HurtPigNormal : StateMachineBehaviour
{
    private Enemy target;
    

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        if (target.hurtEvent)
        {
            target.hurtEvent.SetInit();
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Hurt)
            return;

        if (target.hurtEvent)
        {
            target.hurtEvent.UpdateAnima(stateInfo);
        }

        if (stateInfo.normalizedTime >= 1)
        {
            // Hp is checked only at clip end, so a lethal hit still plays the full hurt clip
            // first.
            if (target.curHp <= 0)
            {
                target.GoToDead();
            }
            else
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }

    }
}
