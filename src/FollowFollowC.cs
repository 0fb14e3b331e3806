/*
 * Per-frame Follow behaviour for the FollowC singleton. It first tries to switch to an attack
 * state. Otherwise it moves toward the follow position along the player's travel axis, and once
 * within one step it turns to face the player before resuming Follow or Stand.
 */
using UnityEngine;

public class FollowFollowC : StateMachineBehaviour
{
	float speed;
	public float moveSpeed =5;
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.Follow)
		{
			return;
		}

		FollowC.self.FindAttackTarget();

		if(FollowC.self.EnterAttackState())
		{
			return;
		}


		Vector3 fllowPosition = FollowC.self.GetFollowPos();
		if(Data.self.isPlayerTrunX)
		{
			// Speed is chosen to close the axis gap in half a second, so a gap of 4 gives 8 units
			// per second.
			speed= Mathf.Abs( FollowC.self.myTF.position.x - fllowPosition.x)/0.5f;
		}
		else
		{
			speed= Mathf.Abs( FollowC.self.myTF.position.z - fllowPosition.z)/0.5f;
		}
		
		// Slow approaches are floored at moveSpeed: a gap of 1 gives 2, which is raised to 5 with
		// the default value.
		if(speed <= moveSpeed)
		{
			speed = moveSpeed;
		}

		FollowC.self.myTF.position = Vector3.MoveTowards(FollowC.self.myTF.position,fllowPosition,speed*Tool.deltaTime);

		if(IsFollowStop(fllowPosition))
		{
			if(FollowC.self.player.isOnPlane)
			{
				// A negative dot product means the two face opposite ways, so on a plane it turns
				// only when facing away from the player.
				if(Vector3.Dot(FollowC.self.myTF.forward, FollowC.self.player.myTF.forward) < 0)
				{
					FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{
						FollowC.self.SetState(FollowC.StateEnum.Follow);
					});	
				}

			}
			else
			{
				FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{
					if(!FollowC.self.player.isMove)
					{
						FollowC.self.SetState(FollowC.StateEnum.Stand);
					}
					else
					{
						FollowC.self.SetState(FollowC.StateEnum.Follow);
					}
				});	
			}
		}

	}
	bool IsFollowStop(Vector3 fllowPosition)
	{
		if(Data.self.isPlayerTrunX)
		{
			if(Mathf.Abs(FollowC.self.myTF.position.x - fllowPosition.x) <= speed*Tool.deltaTime)
			{
				return true;
			}
		}
		else
		{
			if(Mathf.Abs(FollowC.self.myTF.position.z - fllowPosition.z) <= speed*Tool.deltaTime)
			{
				return true;
			}
		}
		return false;
	}
}
