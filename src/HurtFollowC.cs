/*
 * Returns FollowC to Stand once the Hurt clip has played through once, when normalizedTime reaches
 * 1.
 */
using UnityEngine;

public class HurtFollowC : StateMachineBehaviour
{
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.Hurt)
		{
			return;
		}

		if(stateInfo.normalizedTime >= 1)
		{

			FollowC.self.SetState(FollowC.StateEnum.Stand);
		}
	}
}
