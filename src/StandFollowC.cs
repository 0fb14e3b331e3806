/*
 * Idle behaviour for FollowC. Each update it waits while the player is in a skill and brings
 * FollowC back when CheckPlayer fires. Otherwise it tries to attack, follows a moving player, or
 * switches to SpecialStand after timeChangeToSpecial.
 */
using UnityEngine;

public class StandFollowC : StateMachineBehaviour
{	
	public float timeChangeToSpecial;//第一次待机走特殊待机的时间
	float changeTm;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self == null)
		{
			return;
		}
		// The timer restarts on each entry into Stand, so each stay counts from zero.
		changeTm = timeChangeToSpecial + Tool.time;//重置计时器
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self == null)
		{
			return;
		}
		if(FollowC.self.curStateType != FollowC.StateEnum.Stand)
		{
			return;
		}
		
		if(FollowC.self.bePlayerInSkill)
		{
			return;
		}
		
		
		if(CheckPlayer())
			return;
				
		FollowC.self.FindAttackTarget();

		if(FollowC.self.EnterAttackState())
		{
			return;
		}
		
		
		
		if(FollowC.self.player.isMove)
		{
			FollowC.self.SetState(FollowC.StateEnum.Follow);
		}
		else if(Tool.time >= changeTm)
		{
			FollowC.self.SetState(FollowC.StateEnum.SpecialStand);
		}
	}

	bool CheckPlayer()
	{
		if(!FollowC.self.player)
		{
			return false;
		}
		if(IsFollowExceedPlayer() || !Tool.CheckIsOutOfCamera(FollowC.self.myTF.position,2,Data.self.isPlayerTrunX) ) 
		{
			// The shoot target is cleared before heading back, so the states that follow start
			// with no target.
			FollowC.self.existShootBiont = null;
			FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{
				FollowC.self.SetState(FollowC.StateEnum.MoveToPlayer);
			});
			return true;
		}
		return false;
	}
	
	bool IsFollowExceedPlayer()
	{
		if(Data.self.isPlayerTrunX)
		{
			// Distance is measured only along the travel axis, x or z depending on isPlayerTrunX,
			// against LockSceneDis.
			if(Mathf.Abs(FollowC.self.myTF.position.x - FollowC.self.player.myTF.position.x) >= FollowC.self.LockSceneDis)
			{
				return true;
			}
		}
		else
		{
			if(Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.player.myTF.position.z) >= FollowC.self.LockSceneDis)
			{
				return true;
			}
		}
		return false;
	}
}
