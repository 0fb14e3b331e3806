/*
 * Runs the flying boss's Provocation state. The boss's beProvacation flag makes the taunt sound
 * play once, early in the clip. The value recorded on entry picks the step when the clip ends:
 * LandGas with input locked and the boss invincible, or Idle with input, camera follow and
 * vulnerability restored.
 */
using UnityEngine;

public class ProvocationBossFly : StateMachineBehaviour
{
    BossFly target;
    public AudioClip provocationAC;//嘲讽音效
    bool isLandGas;//播放的嘲讽是否是嘲讽后准备喷气
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }

        // Recorded here because the update clears beProvacation when the sound plays, before the
        // clip ends.
        isLandGas = target.beProvacation;

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Provocation)
        {
            return;
        }
        // Because of the else-if, the end check waits until the flag is cleared. With the flag
        // cleared at 0.1, that has happened long before normalizedTime reaches 1.
        if (target.beProvacation && stateInfo.normalizedTime >= 0.1f)
        {
            target.beProvacation = false;
            SoundEffectMgr.self.SetPlayEffectAC(provocationAC);
        }
        else if (stateInfo.normalizedTime >= 1)
        {
            if (isLandGas)
            {
                Data.self.beBtnDisable = true;
                target.BeInvincible = true;
                Player.self.IsDisControl = true;
                WDebug.WLog("玩家失控_ProvocationBossFly");

                target.SetState(ObjectBase.StateEnum.LandGas);
            }
            else
            {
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
                target.SetState(ObjectBase.StateEnum.Idle);
            }

        }
    }

}
