/*
 * Animator state behaviours that drive the FollowC singleton through its state machine. Each
 * OnStateUpdate first returns unless FollowC.self.curStateType matches its own state. It then
 * either moves the transform by Tool.deltaTime, or calls SetState when the clip's normalized time
 * reaches 1 or a timer runs out. The behaviours share no fields; what they share lives on the
 * FollowC, FlyShootModel and Data singletons. Transitions chain Come to Stand, AccelerateReady to
 * Accelerate, Attack and AttackStay into each other, and the FlyShoot states into one another.
 */
using UnityEngine;
using DG.Tweening;

public class AccelerateReadyFollowC : StateMachineBehaviour
{
    float moveSpeed;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        FollowC.self.IsStandBy = true;
        // Speed that covers the z gap to FlyShootModel's target in exactly one clip length. For
        // example, a 20 unit gap over a 2 second clip gives 10 per second.
        moveSpeed = (FlyShootModel.self.targetPos.position.z - FollowC.self.myTF.position.z) / stateInfo.length;

        if(FollowC.self.bear) FollowC.self.bear.SetStateType(PlaneBear.StateType.Rush);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.AccelerateReady) return;
        FollowC.self.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);

        // At the end of the clip the HP display is hidden by scaling it to zero rather than
        // deactivating it, then the state becomes Accelerate.
        if (stateInfo.normalizedTime >= 1)
        {
            FollowC.self.IsStandBy = false;
            if (FollowC.self.accelerateEffect) FollowC.self.accelerateEffect.SetActive(true);
            if (FlyShootModel.self.accelerateEffect) FlyShootModel.self.accelerateEffect.SetActive(true);
            if (FollowC.self.MyHPTF) FollowC.self.MyHPTF.transform.localScale = Vector3.zero;

            FollowC.self.SetState(FollowC.StateEnum.Accelerate);
        }
    }



}
public class AttackFollowC : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Activated on every entry; this behaviour never turns it off.
        FollowC.self.normalAttack.gameObject.SetActive(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.Attack) return;

        // After one full Attack clip it waits in AttackStay, which goes back to Attack once
        // Tool.time reaches attackTm, and fires the missile skill.
        if (stateInfo.normalizedTime >= 1)
        {
            FollowC.self.SetState(FollowC.StateEnum.AttackStay);

            FollowC.self.MissileSkill();
        }

    }



}
public class AttackStayFollowC : StateMachineBehaviour
{
    /// <summary>
    /// Order each frame: a null or dead target falls back to Follow. Otherwise the player check
    /// runs first, then the distance checks, then the attack timer, and the first check that
    /// changes state ends the frame.
    /// </summary>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.AttackStay) return;

        if (FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead)
        {
            FollowC.self.SetState(FollowC.StateEnum.Follow);
        }
        else
        {
            if (CheckPlayer()) return;

            if (CheckDistance()) return;

            if (Tool.time >= FollowC.self.attackTm)
            {
                FollowC.self.SetState(FollowC.StateEnum.Attack);
            }
        }


    }

    /// <summary>
    /// Returns false when there is no player. When the screen is locked or the plane's position is
    /// not out of camera, it drops the current target, turns toward the player and returns true.
    /// Only the rotate callback switches to MoveToPlayer.
    /// </summary>
    bool CheckPlayer()
    {
        if (!FollowC.self.player) return false;
        if (FollowC.self.CheckLockScreen() || !Tool.CheckIsOutOfCamera(FollowC.self.myTF.position))
        {
            FollowC.self.existShootBiont = null;
            FollowC.self.SetRotate(FollowC.self.player.myTF.position, () => {
                FollowC.self.SetState(FollowC.StateEnum.MoveToPlayer);
            });
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when a new state was chosen. MoveToAttack is chosen when CheckAttackEnemy
    /// passes. Otherwise, if the plane points more than 45 degrees away from the target, it picks
    /// AwayEnemy when the backed-off point is in view and MoveToAnotherSide when it is not. Returns
    /// false only when the plane already points at the target.
    /// </summary>
    bool CheckDistance()
    {
        if (FollowC.self.CheckAttackEnemy())
        {
            FollowC.self.SetState(FollowC.StateEnum.MoveToAttack);
        }
        else
        {
            Vector3 v3 = FollowC.self.existShootBiont.myTF.position - FollowC.self.myTF.position;
            v3.x = 0;
            if (IsFollowCRotate())
            {
                if (CheckIsCanSee())
                {
                    FollowC.self.SetState(FollowC.StateEnum.AwayEnemy);
                }
                else
                {
                    FollowC.self.SetState(FollowC.StateEnum.MoveToAnotherSide);
                }

            }
            else
            {
                return false;
            }
        }


        return true;
    }

    /// <summary>
    /// Works on world x when isPlayerTrunX is set, else on z. The tested point lies beyond the
    /// target, on the plane's side, by half of CanAttackDis plus the plane's height above the
    /// target. For example, CanAttackDis 10, plane y 6 and target y 2 give 7 units.
    /// </summary>
    bool CheckIsCanSee()
    {
        //计算飞机看到怪物的距离，在这个距离范围内可以看到怪物
        float x = 0f;
        if (Data.self.isPlayerTrunX)
        {
            x = FollowC.self.existShootBiont.myTF.position.x + (FollowC.self.CanAttackDis + FollowC.self.myTF.position.y - FollowC.self.existShootBiont.myTF.position.y) / 2 * (FollowC.self.myTF.position.x > FollowC.self.existShootBiont.myTF.position.x ? 1 : -1);
            return CameraMgr.self.IsInCameraViweX(x);
        }
        else
        {
            x = FollowC.self.existShootBiont.myTF.position.z + (FollowC.self.CanAttackDis + FollowC.self.myTF.position.y - FollowC.self.existShootBiont.myTF.position.y) / 2 * (FollowC.self.myTF.position.z > FollowC.self.existShootBiont.myTF.position.z ? 1 : -1);
            return CameraMgr.self.IsInCameraViewZ(x);
        }

    }

    /// <summary>
    /// Compares the direction to the target, with the unused horizontal axis zeroed, against the
    /// direction IsToLeft selects: back or forward on z, right or left on x. Returns true above 45
    /// degrees; a target straight opposite that direction gives 180.
    /// </summary>
    bool IsFollowCRotate()
    {
        Vector3 v3 = FollowC.self.existShootBiont.myTF.position - FollowC.self.myTF.position;
        Vector3 v3_2 = new Vector3();
        if (!Data.self.isPlayerTrunX)
        {
            v3.x = 0;
            v3_2 = FollowC.self.IsToLeft ? Vector3.back : Vector3.forward;
        }
        else
        {
            v3.z = 0;
            v3_2 = FollowC.self.IsToLeft ? Vector3.right : Vector3.left;
        }
        float angle = Vector3.Angle(v3, v3_2);
        return angle > 45;

    }



}
public class AwayEnemyFollowC : StateMachineBehaviour
{
    public float awaySpeed;
    /// <summary>
    /// Same half distance as CheckIsCanSee, taken once on entry. With no target on entry it keeps
    /// the value from the previous entry.
    /// </summary>
    float disZ;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.existShootBiont != null) disZ = (FollowC.self.CanAttackDis + FollowC.self.myTF.position.y - FollowC.self.existShootBiont.myTF.position.y) / 2;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.AwayEnemy) return;

        if (FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead)
        {
            FollowC.self.SetState(FollowC.StateEnum.Follow);
        }
        else if (Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.existShootBiont.myTF.position.z) >= disZ)
        {
            FollowC.self.SetState(FollowC.StateEnum.AttackStay);
        }
        else
        {
            // Moves straight ahead in world space.
            FollowC.self.myTF.Translate(FollowC.self.myTF.forward * awaySpeed * Tool.deltaTime, Space.World);
        }
    }



}
public class ComeFollowC : StateMachineBehaviour
{
    /// <summary>
    /// Absolute Tool.time at which the entry move stops, enterPosZ / enterSpeed seconds after
    /// entry. For example, 15 units at 5 per second gives 3 seconds.
    /// </summary>
    float endMoveTm;
    public float enterPosZ;
    public float enterSpeed;
    public Vector3 fixDlgPos;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        float tm = enterPosZ / enterSpeed;
        endMoveTm = tm + Tool.time;

        if (FollowC.self.bear != null)
        {
            FollowC.self.bear.SetStateType(PlaneBear.StateType.Pose);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.Come) return;
        if (Tool.time >= endMoveTm)
        {
            FollowC.self.IsStandBy = false;
            FollowC.self.SetState(FollowC.StateEnum.Stand);
            // The dialogue placed at the plane's position plus fixDlgPos is shown only when not in
            // direct start.
            if (!Data.self.isDirectStart)
            {
                ChapterMgr.self.ShowDialogue(RoleType.T_Plane, FollowC.self.myTF.position + fixDlgPos);
            }
        }
        else
        {
            FollowC.self.myTF.Translate(Vector3.forward * enterSpeed * Tool.deltaTime);
        }

    }



}
public class DeadFollowC : StateMachineBehaviour
{
    /// <summary>
    /// Latched per entry so the relive panel opens once, after the death clip finishes.
    /// </summary>
    bool isDead;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isDead = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.Dead) return;
        if (!isDead && stateInfo.normalizedTime >= 1)
        {
            isDead = true;
            Data.self.beBtnDisable = false;
            FollowC.self.SetBody(false);

            // In direct start only a debug message is logged and no relive panel opens.
            if (!Data.self.isDirectStart)
            {
                PanelGameRelive.OpenPanel();
            }
            else
            {
                Debug.Log("飞机死了，重新开始吧！");
            }
        }

    }

}
public class FlyShoot_FlyFollowC : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Fly) return;
        if (stateInfo.normalizedTime >= 1)
        {
            FollowC.self.BeInFlyModelAni = true;
            FlyShootModel.self.SetFlyModel(FlyModelState.Fly_Idle);

            // With isNoBossFly the plane plays the come-in animation, goes to FlyShoot_Ready and,
            // outside direct start, opens the fly panel. Otherwise it waits in FlyShoot_Idle.
            if (FollowC.self.isNoBossFly)
            {
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                if (!Data.self.isDirectStart)
                {
                    GamePanel.self.SetFlyPanel(true);
                    GamePanel.self.SetFlyStart();
                }
            }
            else
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
            }

        }

    }



}
public class FlyShoot_HurtFollowC : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Hurt) return;
        if (stateInfo.normalizedTime >= 1)
        {
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Attack);

        }

    }



}
public class FlyShoot_InFollowC : StateMachineBehaviour
{

    float endMoveTm;
    float moveSpeed;
    float moveTm = 2f;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Starts 30 units behind the target on z and covers them in moveTm, 30 / 2 = 15 units per
        // second. The end is timed by Tool.time, not by the clip.
        FollowC.self.myTF.position = FlyShootModel.self.targetPos.position - new Vector3(0, 0, 30f);
        moveSpeed = (30f - 0) / moveTm;
        endMoveTm = moveTm + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_In) return;
        if (Tool.time >= endMoveTm)
        {
            FollowC.self.IsStandBy = false;
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
        }
        else
        {
            FollowC.self.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
        }


    }



}
public class FlyShoot_ReadyFollowC : StateMachineBehaviour
{

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Ready) return;

        if (stateInfo.normalizedTime >= 1)
        {
            if (FollowC.self.isTryFly)
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Fly);
            }
            else
            {
                // Without a try, the first finished frame asks the model for Fly_Run, and control
                // returns once the model reports Fly_Run. Neither branch calls SetState, so this
                // repeats on every later frame.
                if (FlyShootModel.self.curFlyModelState == FlyModelState.Fly_Run)
                {
                    FollowC.self.SetFlyControl(true);
                    Data.self.beBtnDisable = false;
                }
                else
                {
                    FlyShootModel.self.SetFlyModel(FlyModelState.Fly_Run);
                }
            }
        }


    }

}
public class FlyShoot_TryFollowC : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.tryflyeffect)
        {
            FollowC.self.tryflyeffect.gameObject.SetActive(true);
        }

        Data.self.IsPlayerInSkill = true;
        // Makes FlyShoot_Ready go to FlyShoot_Fly instead of starting the run. It stays set after
        // the try ends here.
        FollowC.self.isTryFly = true;
        if (FlyShootModel.self.isAccelerate) FlyShootModel.self.SetAccelerateMode(false, 0f);
    }

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Try) return;
		if (stateInfo.normalizedTime >= 1)
		{
			FollowC.self.IsStandBy = false;
			Data.self.IsPlayerInSkill = false;
			if (FollowC.self.tryflyeffect)
			{
				FollowC.self.tryflyeffect.gameObject.SetActive(false);
			}
            // With beFlyModel the plane gets fly control back without a state change here;
            // otherwise it moves on to FlyShoot_Fly.
            if (Data.self.beFlyModel)
            {
                FollowC.self.SetFlyControl(true);
            }
            else
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Fly);
            }

		}
	}


}
