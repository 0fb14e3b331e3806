/*
 * While its shoot target is alive, moves FollowC forward until it is far enough from that target
 * along the player's travel axis, then turns to face it and enters AttackStay. A dead or missing
 * target sends FollowC back to Follow.
 */
using UnityEngine;

public class MoveToAnotherSideFollowC : StateMachineBehaviour
{
	public float moveSpeed;
	float disZ;//达到Z轴的距离
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The required gap is half of CanAttackDis plus the height difference: CanAttackDis 10,
		// own y 2 and target y 0 give 6.
		disZ = (FollowC.self.CanAttackDis + FollowC.self.myTF.position.y - FollowC.self.existShootBiont.myTF.position.y)/2;
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.MoveToAnotherSide)
		{
			return;
		}
		if(FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead)
		{
			FollowC.self.SetState(FollowC.StateEnum.Follow);
			return;
		}
			if(IsCanAttack())
			{
				FollowC.self.SetRotate(FollowC.self.existShootBiont.myTF.position, ()=>{
					FollowC.self.SetState(FollowC.StateEnum.AttackStay);
				});	

			}
			else
			{
				WDebug.WLog("FollowC.self.myTF.forward"+FollowC.self.myTF.forward);
				// Translate in world space, since forward is already a world-space direction.
				FollowC.self.myTF.Translate(FollowC.self.myTF.forward * moveSpeed * Tool.deltaTime, Space.World);
			}
	
	}
	bool IsCanAttack()
	{
		if(Data.self.isPlayerTrunX)
		{
			if(Mathf.Abs(FollowC.self.myTF.position.x - FollowC.self.existShootBiont.myTF.position.x) >= disZ)
			{
				return true;
			}
		}
		else
		{
			if(Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.existShootBiont.myTF.position.z) >= disZ)
			{
				return true;
			}
		}
		return false;
	}
}
