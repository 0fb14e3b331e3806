/*
 * Runs the flying boss's Transform state. Entering plays transformAC and calls
 * HideArmAndLeg(false). Once the clip has played through once, the boss moves to Provocation.
 */
using UnityEngine;

public class TransformBossFly : StateMachineBehaviour
{
    BossFly target;
    public AudioClip transformAC;//变身时播放的
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
        SoundEffectMgr.self.SetPlayEffectAC(transformAC);
        target.HideArmAndLeg(false);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // When the BossFly is not cached yet, the entry work runs here, so the sound plays and
            // HideArmAndLeg is called again.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Transform)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(ObjectBase.StateEnum.Provocation);
        }
    }


}
