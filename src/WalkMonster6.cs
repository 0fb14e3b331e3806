/*
 * Walk state for Monster6 enemies. Entry turns on the movement effect unless isEnter is set. Each
 * update keeps the shared loop audio playing walkAudio and goes Idle when there is no live target.
 * Otherwise it moves forward at MoveSpeed until the target is in reach, then switches to Idle if
 * isEnter is set or to Enter if not.
 */
using UnityEngine;
using DG.Tweening;

public class WalkMonster6 : StateMachineBehaviour
{
    Monster6 target;
    public AudioClip walkAudio;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster6>();
        }
        if (!target.isEnter)
        {
            target.yidongeffect.gameObject.SetActive(true);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Walk)
            return;
        // The clip is restarted only when the shared loop source has stopped, not every frame.
        if (!SoundEffectMgr.self.loopaudio.isPlaying)
        {
            SoundEffectMgr.self.SetPlayloopAC(walkAudio);
        }
        if (target.attackTargetObj == null || target.attackTargetObj.isDead)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        {
            if (target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    if (target.isEnter)
                    {
                        target.SetState(Enemy.StateEnum.Idle);
                    }
                    else
                    {
                        target.SetState(Enemy.StateEnum.Enter);
                    }
                    return;
                }
            }
            // Moves along the enemy's own forward axis, so its heading comes from its rotation.
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
        }
    }
}
