using UnityEngine;

/// <summary>
/// Roar before the charge; invincible until MoveToAttack reaches range.
/// </summary>
public class RoarBoss_allalin : StateMachineBehaviour
{
	private Enemy target;
	
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<Enemy>();

        target.BeInvincible = true;//变成无敌状态
    }

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.Roar)
			return;

		if(stateInfo.normalizedTime >= 1)
		{
			target.SetState(Enemy.StateEnum.MoveToAttack);
        }
	}
}
