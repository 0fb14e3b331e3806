/*
 * Turns FollowC toward rotateTarget with Slerp for 0.7 seconds, then snaps to the exact heading.
 * After that it calls actionAfterRotate on each update while the state stays Rotate.
 */
using UnityEngine;

public class RotateFollowC : StateMachineBehaviour
{
	public float rotateSpeed;
	const float rotateTm = 0.7f;
	float endRotateTm;
	Quaternion targetQua;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Vector3 v3 = FollowC.self.rotateTarget - FollowC.self.myTF.position;
		// Zeroing x and y leaves only the z offset, so the heading is either world +z or world -z.
		v3.x = 0;
		v3.y = 0;
		WDebug.WLog("飞机转弯:"+v3);
		targetQua = Quaternion.LookRotation(v3);
		endRotateTm = rotateTm +  Tool.time;
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(FollowC.self.curStateType != FollowC.StateEnum.Rotate)
		{
			return;
		}
		if(Tool.time >= endRotateTm)
		{
			FollowC.self.myTF.rotation = targetQua;
			if(FollowC.self.actionAfterRotate!=null)
			{
				FollowC.self.actionAfterRotate();
			}
		}else
		{
			FollowC.self.myTF.rotation = Quaternion.Slerp(FollowC.self.myTF.rotation,targetQua,rotateSpeed*Tool.deltaTime);
		   }
	}
}
