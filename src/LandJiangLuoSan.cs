/*
 * Landing state for the descending enemy. On entry it hides the jiangluosan object and fall effect
 * and shows the shadow again. Once the clip has played through, it goes to Idle, drops
 * invincibility and turns along z toward its attack target.
 */
using UnityEngine;

public class LandJiangLuoSan : StateMachineBehaviour {

	private Monster1_jiangluosan target;
	
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();   
        }
        if (target.jiangluosan)
            target.jiangluosan.gameObject.SetActive(false);
        if (target.shadowTF)
            target.shadowTF.gameObject.SetActive(true);
        if (target.fallDownEffect)
            target.fallDownEffect.SetActive(false);
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Land)
	    {
	        return;
	    }
	    if (stateInfo.normalizedTime >= 1)
	    {
            target.SetState(Enemy.StateEnum.Idle);
	        target.BeInvincible = false;
	        // The turn looks only along z toward attackTargetObj, which has to be set by this
	        // point.
	        target.myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, target.attackTargetObj.myTF.position.z - target.myTF.position.z));
	        // When facing left, the animator's object is mirrored on x from initScale.
	        if (!target.IsFaceRight)
	        {
	            target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);
	        }
	    }
	}
}
