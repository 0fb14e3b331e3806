/*
 * Entry state for Boss0_1: entering plays the arrival clip. When the clip has played once, it ends
 * the intro: Idle state, the Start animation, the boss made vulnerable, player control, follower
 * and buttons restored, the ready clip played and a door area set around the boss.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥登场状态
/// </summary>
public class EnterBoss0_1 : StateMachineBehaviour
{
    private Boss0_1 target;

    public AudioClip enterAudio;
    public AudioClip enterReday;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_1>();
        }

        // 登场状态都只播放一次
        SoundEffectMgr.self.SetPlayEffectAC(enterAudio);
    }
	/// <summary>
	/// 动画播放完毕后进入待机状态，选择攻击
	/// </summary>
	/// <param name="animator"></param>
	/// <param name="stateInfo"></param>
	/// <param name="layerIndex"></param>
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            // The state check above stops this block from running again once the boss is no longer
            // in Enter.
            target.SetState(Enemy.StateEnum.Idle);
            target.GuangTouQiangAnimator.Play("Start");
            target.BeInvincible = false;
            Player.self.IsDisControl = false;
            if (FollowC.self)
            {
                FollowC.self.IsStandBy = false;
            }
            // 登场状态都只播放一次
            SoundEffectMgr.self.SetPlayEffectAC(enterReday);
            Data.self.beBtnDisable = false;
            // Example: with boss z 100 and TheCameraZArea 30, the door spans z 80 to 110.
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 10) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 10));
        }
    }
}
