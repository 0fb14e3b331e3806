/*
 * Calls SetFlyModel on FollowC once the ToSky clip has played through once.
 */
using UnityEngine;

public class ToSkyFollowC : StateMachineBehaviour
{
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.ToSky)
		{
			return;
		}
		
		if(stateInfo.normalizedTime >= 1)
		{
			
			FollowC.self.SetFlyModel();
		}
	}
}
