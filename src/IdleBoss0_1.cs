/*
 * Idle state for Boss0_1: once oldAttackCD is zero or less, it counts one more use of the current
 * attack in curAttackTimes and enters Attack, doing nothing while dead or outside Idle.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥待机状态
/// </summary>
public class IdleBoss0_1 : StateMachineBehaviour 
{

	private Boss0_1 target;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Boss0_1>();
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

		if(target.oldAttackCD <= 0)
		{
			target.curAttackTimes++;
			target.SetState(Enemy.StateEnum.Attack);
		}
	}
}
