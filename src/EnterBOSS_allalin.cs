/*
 * Boss intro walk. On entry it works out how long to walk forward at MoveSpeed to stop
 * bossEndPosOfView of the camera z-area ahead of the player, and it walks with footstep sound
 * until then. It then ends the intro: the boss goes Idle and speaks, the boss camera turns off,
 * the player gets movement and skills back, invincibility ends, stayPos is recorded, and a door
 * and an obstacle are placed.
 */
using UnityEngine;

public class EnterBOSS_allalin : StateMachineBehaviour
{ 
	private BOSS_allalin target;
	private float endWalkTm;
    public AudioClip XiongErSpeak;

    public float bossEndPosOfView = 0.5f;

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();
		
		// For example, boss z 100, player z 20, bossEndPosOfView 0.5 and a z-area of 40 give |100
		// − 20 − 20| = 60; at MoveSpeed 10 the walk lasts 6 s.
		float totalMoveZ = Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea);
		float totalMoveTm = totalMoveZ / target.MoveSpeed;
		endWalkTm = totalMoveTm + Tool.time;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.Enter)
			return;

		if (Tool.time >= endWalkTm) 
		{
			target.SetState (Enemy.StateEnum.Idle);
            if (XiongErSpeak)
                SoundEffectMgr.self.SetPlayEffectAC(XiongErSpeak);

            if (target.bossCamera)target.bossCamera.gameObject.SetActive(false);
            Data.self.BeBossComeCamera = false;
            //玩家获取控制权
            Player.self.IsDisControl = false;
            if (FollowC.self)FollowC.self.IsStandBy = false;

            if (!Data.self.isDirectStart)
            {
                GamePanel.self.SetShowBossStart(false);
            }
			//玩家获取技能控制权
			Data.self.beBtnDisable = false;

            target.BeInvincible = false;

			// This becomes the home position that Back and Hurt return the boss to.
			target.stayPos = target.myTF.position;
            //创建门
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15f) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 15f));

            CreateObstacle();
        } 
		else 
		{
			target.myTF.Translate (Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            target.playMoveAudio();
        }
	}


	private void CreateObstacle()
	{
        // The obstacle is found by name; if it is absent, a message is logged and nothing moves.
        // Otherwise it is placed 10 units behind the boss.
        GameObject obj = GameObject.Find("zudang");
        if (obj == null)
        {
            Debug.Log("屌丝，有蓝胖子boss的关卡，记得放一个zudang碰撞体");
            return; 
        }

        obj.transform.position = target.myTF.position - new Vector3(0, 0, 10f);

    }
}
