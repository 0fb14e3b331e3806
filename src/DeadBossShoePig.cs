/*
 * Once the boss's Dead clip has played through, it calls BossShoePig.SetOverDead on every update
 * while the boss stays in Dead. SetOverDead's own car check keeps its effects to a single run.
 */
using UnityEngine;

public class DeadBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dead)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetOverDead();
        }
    }
}
