using UnityEngine;

/// <summary>
/// Ends the slam; sky-only settings are undone before retreating.
/// </summary>
public class LandUpBoss_allalin : StateMachineBehaviour
{
	private BOSS_allalin target;
	
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.LandUp)
			return;

		if (stateInfo.normalizedTime >= 1)
		{
            target.isInSky = false;
            // Gravity and shadow were switched off in UpBoss_allalin and must be restored here, or the
            // boss stays floating with no shadow.
            target.myRigidbody.useGravity = true;
            target.BeInvincible = false;
            target.shadowTF.gameObject.SetActive(true);
			target.SetState(Enemy.StateEnum.Back);
		}
	}
}
