using UnityEngine;

public class LaughFox : StateMachineBehaviour {

	private Enemy target;
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();   
        }
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Laugh)
	    {
	        return;
	    }
	    // Once the laugh clip finishes, the enemy returns to Idle.
	    if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
	}
}
