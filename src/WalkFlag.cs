/*
 * Walk state for MonsterFlag enemies. It keeps a walk loop sound going while the enemy is in view,
 * and lets a main flag monster sing once per walk when visible and no story dialog is open. A free
 * enemy walks toward its target until it is in reach, then goes Idle, which decides on attacking.
 * A follower still bound to its captain walks along and stops when the captain stops walking.
 */
using UnityEngine;

public class WalkFlag : StateMachineBehaviour {

	private MonsterFlag target;

	private bool isSinged;
	public AudioClip haiChongSing;
	public AudioClip walkAudio;
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MonsterFlag>();   
        }
	    // Reset on each entry, so the song can play again on every new walk.
	    isSinged = false;
	    
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Walk)
	    {
	        return;
	    }

	    // Checks the shared loop source, so the walk loop starts only if no other loop, such as a
	    // countdown, is already playing.
	    if (!SoundEffectMgr.self.loopaudio.isPlaying)
	    {
	        if (CameraMgr.self.IsInCameraViewZ(target.myTF.position.z) && walkAudio)
	            SoundEffectMgr.self.SetPlayloopAC(walkAudio);
	    }
	    
	    if (target.isMainFlgMonster && !isSinged)
	    {
	        if (CameraMgr.self.IsInCameraViewZ(target.myTF.position.z) && !PanelStoryDialog.bePanelActive())
	        {
	            isSinged = true;
	            if (haiChongSing)
	                SoundEffectMgr.self.SetPlayEffectAC(haiChongSing);
	        }
	    }
	    
	    
	    if (target.isMainFlgMonster || target.captain.isDissolve)
	    {
	        target.BeInvincible = false;
	        
	        // Followers get the Flag float refreshed every frame here, while IdleFlag sets it only
	        // on entry.
	        if (!target.isMainFlgMonster)
                animator.SetFloat("Flag", target.captain.isDissolve ? 0 : 1);

                
	        if (target.attackTargetObj == null || target.attackTargetObj.isDead)
	        {
	            target.SetState(Enemy.StateEnum.Idle);
	        }
	        else
	        {
                if (target.attackTargetObj != null)
                {
                    // Same reach test as IdleFlag: within the target's width on z, or the
                    // remaining gap under canAttackDis.
                    if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth  || Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
    	            {
    		            target.SetState(Enemy.StateEnum.Idle);
                    }
                    else
                    {
                        target.myTF.Translate(Vector3.forward * (target.MoveSpeed * Tool.deltaTime));
                    }
                }
                else
                {
                    target.myTF.Translate(Vector3.forward * (target.MoveSpeed * Tool.deltaTime));
                }
	        }
	    }
        else
        {
            target.myTF.Translate(Vector3.forward * (target.MoveSpeed * Tool.deltaTime));
            // The step happens before this check, so a follower moves once more on the frame its
            // captain stops walking.
            if (target.captain.curStateType != Enemy.StateEnum.Walk)
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
	}

}
