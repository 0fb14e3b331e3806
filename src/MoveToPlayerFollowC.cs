/*
 * Slides FollowC along world z toward its follow position and re-chooses the direction at most
 * once per second. When it is within one step, it turns to the player and resumes Follow.
 */
using UnityEngine;

public class MoveToPlayerFollowC : StateMachineBehaviour
{
	public float moveSpeed;
	bool isToLeft;
	const float thinkCD = 1;
	float thinkTm;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// On entry the direction comes from the player's z, and later from GetFollowPos z.
		// isToLeft true means moving toward -z.
		isToLeft = FollowC.self.player.myTF.position.z < FollowC.self.myTF.position.z;
		thinkTm = thinkCD +  Tool.time;
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.MoveToPlayer)
		{
			return;
		}
		if(Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.GetFollowPos().z) <= moveSpeed * Tool.deltaTime)
		{
			FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{
					FollowC.self.SetState(FollowC.StateEnum.Follow);
			});	
		}else
		{
			
			//开始思考
			if(Tool.time >= thinkTm)
			{
				thinkTm =  thinkCD +  Tool.time;
				isToLeft = FollowC.self.GetFollowPos().z < FollowC.self.myTF.position.z;
			}
		FollowC.self.myTF.Translate((isToLeft ? Vector3.back : Vector3.forward) * moveSpeed * Tool.deltaTime, Space.World);
	  }
	}
}
