using UnityEngine;

/// <summary>
/// Plays the hit reaction, then dies, retreats or idles once the clip has finished.
/// </summary>
public class HurtBoss_allalin : StateMachineBehaviour
{
	private BOSS_allalin target;
	
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();

		if(target.hurtEvent)
		target.hurtEvent.SetInit();
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.Hurt)
			return;

		if(target.hurtEvent)
		target.hurtEvent.UpdateAnima(stateInfo);
		
		if(stateInfo.normalizedTime >= 1)
		{
			if (target.curHp <= 0)
				target.GoToDead();
            else if(target.stayPos.z - target.myTF.position.z >= 1)
            {
                target.SetState(Enemy.StateEnum.Back);
            }
			else
				target.SetState(Enemy.StateEnum.Idle);
		}
	}
}
