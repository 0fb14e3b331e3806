/*
 * Walking intro state for Boss0_0. Entering works out when the walk should end from the distance
 * to a point in the camera view and MoveSpeed. Until then the boss moves forward each frame; after
 * that the intro ends and the boss camera, player, follower, buttons and damage are all released.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥行走动画
/// </summary>
public class WalkBoss0_0 : StateMachineBehaviour {

	[Header("Boss主体直到摄像机结束镜头消失的边界")]
	public float bossEndPosOfView = 0.5f;

	private Boss0_0 target;
	private float endWalkTm;

	public  AudioClip XiongErSpeak;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Boss0_0>();
		}

		// Example: boss z 50, player z 10, bossEndPosOfView 0.5 and TheCameraZArea 40 give |50 -
		// 10 - 20| = 20; at MoveSpeed 5 the walk lasts 4 seconds.
		float endDistance = Mathf.Abs( target.myTF.position.z - Player.self.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea);
		float needDTime = endDistance / target.MoveSpeed;
		endWalkTm = needDTime + Tool.time;
		SoundEffectMgr.self.SetPlaySpeakAC (target.WalkAudioClip);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Walk)
		{
			return;
		}

		if (Tool.time >= endWalkTm)
		{
			target.SetState(Enemy.StateEnum.Idle);
			SoundEffectMgr.self.SetPlayEffectAC (XiongErSpeak);
			//关闭镜头
			target.BossCamera.gameObject.SetActive(false);
			Data.self.BeBossComeCamera = false;
			Player.self.IsDisControl = false;
			//可以被攻击
			if (FollowC.self)
			{
				FollowC.self.IsStandBy = false;
			}
            if (!Data.self.isDirectStart)
            {
                GamePanel.self.SetShowBossStart(false);
            }
			Data.self.beBtnDisable = false;
			target.BeInvincible = false;

			CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 15));

		}
		else
		{
			// Translate moves along the boss's local forward axis by MoveSpeed units per second of
			// Tool time.
			target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
		}
	}
}
