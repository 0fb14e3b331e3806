/*
 * After one full play of the SpecialStand clip, FollowC goes back to Follow rather than Stand.
 */
using UnityEngine;

public class SpecialStandFollowC : StateMachineBehaviour
{
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.SpecialStand)
		{
			return;
		}
		
		if(stateInfo.normalizedTime >= 1)
		{
			
			FollowC.self.SetState(FollowC.StateEnum.Follow);
		}
	}
}
