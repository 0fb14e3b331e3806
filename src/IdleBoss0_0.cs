/*
 * Idle state for Boss0_0 that starts the next attack once oldAttackCD has run out. It first counts
 * the use in curAttackTimes, which GetAttackI compares with repeatTimes. Nothing happens when the
 * boss is in another state or has no HP left.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥待机状态
/// </summary>
public class IdleBoss0_0 : StateMachineBehaviour {

    private Boss0_0 target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle || target.curHp <= 0)
        {
            return;
        }

        if (target.oldAttackCD <= 0)
        {
            target.curAttackTimes++;
            target.SetState(Enemy.StateEnum.Attack);
        }
    }

}
