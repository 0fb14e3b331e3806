using UnityEngine;

public class RoarMonster3 : StateMachineBehaviour {

	private Monster3 target;

	bool isShaked;
	
	public AudioClip roraAudio;
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster3>();   
        }
        isShaked = false;
		// Stops the dash loop sound begun in DashMonster3.
		SoundEffectMgr.self.SetPlayloopAC(false);
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Roar)
	    {
	        return;
	    }
        if (!isShaked)
        {
            // The roar effects fire once, 40 percent of the way into the clip. Vulnerability
            // returns at the end.
            if (stateInfo.normalizedTime >= 0.4f)
            {
                isShaked = true;
                SoundEffectMgr.self.SetPlayEffectAC(roraAudio);
                target.roraeffect.gameObject.SetActive(true);
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
        }
	    else if (stateInfo.normalizedTime >= 1)
	    {
	        target.BeInvincible = false;
	        target.SetState(Enemy.StateEnum.Idle);
	    }
	}


}
