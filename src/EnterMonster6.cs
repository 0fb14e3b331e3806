using UnityEngine;

public class EnterMonster6 : StateMachineBehaviour {

	private Monster6 target;
	
    public AudioClip jumpAudio;
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster6>();   
        }
        // Clears any loop sound, such as footsteps from the Walk entry, before the jump sound
        // plays.
        SoundEffectMgr.self.SetPlayloopAC(false);
        SoundEffectMgr.self.SetPlayEffectAC(jumpAudio);
        target.isEnter = true;
        if (target.yidongeffect)
            target.yidongeffect.SetActive(false);
        if (target.entereffect)
            target.entereffect.SetActive(true);
        // The body that SubOnEnable hid is shown here.
        target.body.gameObject.SetActive(true);
        
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Enter)
	    {
	        return;
	    }
	    // It becomes vulnerable and goes Idle once the entrance clip ends.
	    if (stateInfo.normalizedTime >= 1)
        {
            target.BeInvincible = false;
            target.SetState(Enemy.StateEnum.Idle);
        }
	}

	
}
