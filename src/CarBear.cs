/*
 * Drives a character Animator through integer parameters. SetStateType writes the variant index
 * and StateI, and each frame Update reads layer 0 so that a finished Pose, Hurt, Win or Skill clip
 * sends the character back to Idle.
 */
using UnityEngine;

public class CarBear : MonoBehaviour
{
	
	StateType curStateType;
	Animator animator;
	AnimatorStateInfo stateInfo;
	public int idleI;
	int poseI;
	public enum StateType
	{
		None,
		Idle,
		Pose,
		Hurt,
		Win,
		Skill,
		Stun,
	}
	void Awake()
	{
		animator = GetComponentInChildren<Animator>();	

		poseI = 0;
	}	
	void OnEnable()
	{
		// Restarts the clip named "Idle" plus idleI from time 0 on every enable, so idleI 2 plays
		// "Idle2".
		animator.Play("Idle"+idleI,-1,0);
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
		}
		// StateI is the enum's ordinal, so the Animator transitions must match the enum order:
		// Pose sends 2 and Hurt sends 3.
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
				// normalizedTime reaches 1 at the end of the first loop, so this waits for one
				// full play of the named clip.
				if(stateInfo.normalizedTime >= 1)
				{
					SetStateType(StateType.Idle);
				}
			}	
			break;
		case StateType.Hurt:

			if(stateInfo.IsName("Hurt"))
			{
				if(stateInfo.normalizedTime >= 1)
				{
					SetStateType(StateType.Idle);
				}
			}	
			break;
		case StateType.Win:

			if(stateInfo.IsName("Win"))
			{
				if(stateInfo.normalizedTime >= 1)
				{
					SetStateType(StateType.Idle);
				}
			}	
			break;
		case StateType.Skill:

			if(stateInfo.IsName("Skill"))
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
