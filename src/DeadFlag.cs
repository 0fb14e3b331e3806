using UnityEngine;

public class DeadFlag : StateMachineBehaviour {

	private MonsterFlag target;

    private bool isAlreadyDead;
    
    public float rotateSpeed = 10f;
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MonsterFlag>();   
        }

        // Resetting here lets ShowDead fire exactly once each time the state is entered.
        isAlreadyDead = false;
        // When the leader dies, isDissolve is raised, which ends the followers' invincibility.
        if (target.isMainFlgMonster)
        {
            target.isDissolve = true;
        }
	}
	
	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	    if (target == null)
	    {
            OnStateEnter(animator, stateInfo, layerIndex);
	        return;
	    }
	    if (target.curStateType != Enemy.StateEnum.Dead)
	    {
	        return;
	    }
        if (target.isHaveDeadLine)
        {
            // The enemy turns toward lookQua each frame, smoothed by rotateSpeed times the frame
            // time.
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }
	    // ShowDead is called only once, after the clip completes.
	    if (stateInfo.normalizedTime >= 1 && !isAlreadyDead)
        {
            isAlreadyDead = true;
	        target.ShowDead();
        }
	}

}
