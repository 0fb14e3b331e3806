using UnityEngine;

/// <summary>
/// Waits for the attack cooldown, then picks the next move: melee, roar into charge, or laugh into
/// leap.
/// </summary>
public class IdleBOSS_allalin : StateMachineBehaviour
{
	private Enemy target;
	
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<Enemy>();
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
        
		if(target.curStateType != Enemy.StateEnum.Idle)
			return;

        if(target.oldAttackCD <= 0)
        {
            target.GetAttackI();
            if (target.curAttackI == 0)
                target.SetAnimParam(Enemy.StateEnum.Attack);
            else if (target.curAttackI == 1)
            {
                target.SetState(Enemy.StateEnum.Roar);
            }
            else
            {
                target.SetState(Enemy.StateEnum.Laugh);
            }             
        }
	}
}
