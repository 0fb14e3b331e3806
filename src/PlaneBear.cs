/*
 * Animator driver for a bear under a FollowC. The variant indices come from the parent's id, and
 * Awake enters Idle. Each frame a finished Pose clip returns it to Idle, while Rush and Idle stay
 * until they are set again.
 */
using UnityEngine;

public class PlaneBear : MonoBehaviour
{
	StateType curStateType;
	Animator animator;
	AnimatorStateInfo stateInfo;
	int idleI;
	int poseI;
	int rushI;
	FollowC followc;
	public enum StateType
	{
		None,
		Idle,
		Pose,
		Rush,
	}
	void Awake()
	{
		animator = GetComponentInChildren<Animator>();	
		followc = GetComponentInParent<FollowC>();

		// An id of 4 selects variant 1 for idle, pose and rush, and any other id selects variant
		// 0.
		idleI = followc.id == 4 ? 1 : 0;
		poseI = followc.id == 4 ? 1 : 0;
		rushI = followc.id == 4 ? 1 : 0;
		 
		SetStateType(StateType.Idle);
	}
	void Update ()
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		CheckState();
	}
	
	public void SetStateType(StateType state)
	{
		SetAnimator(state);		
	}

	void SetAnimator(StateType state)
	{
		switch(state)
		{
		case StateType.Idle:
			animator.SetInteger("IdleI",idleI);
			break;
		case StateType.Pose:
			animator.SetInteger("PoseI",poseI);
			break;
		case StateType.Rush:
			animator.SetInteger("RushI",rushI);
			break;
		};
		
		
		
		animator.SetInteger("StateI",(int)state);
		curStateType = state;
	}
	
	void CheckState()
	{
		switch(curStateType)
		{
		case StateType.Pose:
			if(stateInfo.IsName("Pose"+poseI))
			{
				if(stateInfo.normalizedTime >= 1)
				{
					SetStateType(StateType.Idle);
				}
			}	
			break;

		};	
	}
}
