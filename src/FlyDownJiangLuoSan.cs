using UnityEngine;

public class FlyDownJiangLuoSan : StateMachineBehaviour {

	private Monster1_jiangluosan target;
    
	public float jumpheigh;
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();   
        }
        
		
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.FlyDown)
	    {
	        return;
	    }
	    
        // The fall continues until within jumpheigh above the player's height. Then gravity takes
        // over for the landing. Player.self must exist.
        target.myTF.Translate(Vector3.down * (target.movedownSpeed * Tool.deltaTime));
        if (target.myTF.position.y - Player.self.myTF.position.y <= jumpheigh)
        {
            target.myRigidbody.useGravity = true;
            target.SetState(Enemy.StateEnum.Land);
        }
	}
}
