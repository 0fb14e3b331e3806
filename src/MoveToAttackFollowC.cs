using UnityEngine;

/// <summary>
/// Flies FollowC toward its target for at most five seconds and then falls back to Follow. A lost
/// target also means Follow, and a false CheckAttackEnemy means AttackStay.
/// </summary>
public class MoveToAttackFollowC : StateMachineBehaviour
{
	public float toAttackSpeed;//向前飞
	float distanceToEnemy;
	float endMoveTm;
	float moveTm = 5;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		endMoveTm = moveTm +  Tool.time;
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.MoveToAttack)
		{
			return;
		}
		if(FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead)
		{
			FollowC.self.SetState(FollowC.StateEnum.Follow);
			return;
		}
		if(!FollowC.self.CheckAttackEnemy())
		{
			FollowC.self.SetState(FollowC.StateEnum.AttackStay);
			return;

		}
		// Translate defaults to local space, so Vector3.forward moves the object along its own
		// facing.
		FollowC.self.myTF.Translate(Vector3.forward * toAttackSpeed * Tool.deltaTime);
		
		if(Tool.time >= endMoveTm)
		{
			FollowC.self.SetState(FollowC.StateEnum.Follow);
		}

	}
}
