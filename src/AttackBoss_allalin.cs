using UnityEngine;

/// <summary>
/// State behaviour for the boss's melee attack; the attack object stays active for the attack and
/// its deactivation ends the state.
/// </summary>
public class AttackBoss_allalin : StateMachineBehaviour
{
	private Enemy target;
	private NormalSkill attack;

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<Enemy>();

		// curAttackI must already index into target.attacks; it is picked before this state is
		// entered.
		attack = target.attacks[target.curAttackI];
		attack.gameObject.SetActive(true);
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			// The target is resolved on the first update if enter ran without it, and that frame
			// does no attack work.
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}

		if(target.curStateType != Enemy.StateEnum.Attack)
			return;

		// A paused animator (speed 0) stays paused; otherwise the skill curve drives playback
		// speed by normalized time.
		if(animator.speed > 0)
			animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

		// When the attack object switches itself off, speed is restored to 1 so the next state
		// plays at normal rate.
		if(!attack.gameObject.activeSelf)
		{
			animator.speed = 1f;
			// Attack 0 returns straight to Idle, attack 1 retreats to stayPos first; other indices
			// leave the state unchanged.
			if (target.curAttackI == 0)
				target.SetState(Enemy.StateEnum.Idle);
			else if (target.curAttackI == 1) {
				target.SetState (Enemy.StateEnum.Back);
			}

		}
	}

	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{if(attack != null && attack.gameObject.activeSelf)
			attack.gameObject.SetActive(false);
	}
}
