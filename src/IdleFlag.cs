/*
 * Idle state for MonsterFlag enemies, split into a main flag monster and followers that are tied
 * to it through captain. Until the captain has dissolved, a follower only starts walking when its
 * captain walks. After that, or from the start for the main one, it drops invincibility and
 * chooses between attacking and walking from the z gap to its target.
 */
using UnityEngine;

public class IdleFlag : StateMachineBehaviour {

	private MonsterFlag target;

	
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MonsterFlag>();   
        }

        if (!target.isMainFlgMonster)
        {
            // Set only on entry: 0 once the captain has dissolved, 1 while it holds. Only
            // followers have a captain to read.
            animator.SetFloat("Flag", target.captain.isDissolve ? 0 : 1);
        }
        
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Idle || target.attackTargetObj == null)
	    {
	        return;
	    }
	    // A free enemy attacks only when it is in reach and oldAttackCD has run out. In reach with
	    // cooldown left, it stays idle.
	    if (target.isMainFlgMonster || target.captain.isDissolve)
	    {
	        target.BeInvincible = false;
            if (target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth  || Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    if (target.oldAttackCD <= 0)
                    {
		                target.SetState(Enemy.StateEnum.Attack);
                    }
                }
                else
                {
		            target.SetState(Enemy.StateEnum.Walk);
                }
            }
            else
            {
		        target.SetState(Enemy.StateEnum.Walk);
            }
	    }
        else
        {
            // A bound follower walks whenever its captain walks, so the group moves together.
            if (target.captain.curStateType == Enemy.StateEnum.Walk)
            {
                target.SetState(Enemy.StateEnum.Walk);
            }
        }
	}

}
