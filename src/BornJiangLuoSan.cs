using UnityEngine;

public class BornJiangLuoSan : StateMachineBehaviour {

	private Monster1_jiangluosan target;
	
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();   
        }
        // It faces world right while falling, with gravity off so only the manual descent moves
        // it.
        target.myTF.rotation = Quaternion.LookRotation(Vector3.right);
        target.BeInvincible = true;
        if (target.jiangluosan)
            target.jiangluosan.gameObject.SetActive(true);
        if (target.shadowTF)
            target.shadowTF.gameObject.SetActive(false);
        if (target.fallDownEffect)
            target.fallDownEffect.SetActive(true);
        target.myRigidbody.useGravity = false;
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Born)
	    {
	        return;
	    }
        
        // It descends at movedownSpeed per second through the parachute clip, then switches to
        // FlyDown.
        target.myTF.Translate(Vector3.down * (target.movedownSpeed * Tool.deltaTime));
        if (stateInfo.normalizedTime >= 1)
	    {
	        target.SetState(Enemy.StateEnum.FlyDown);
	    }
        
	}

}
