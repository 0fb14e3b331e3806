/*
 * Waits for the FlyAway clip to play through once, then switches the enemy to Up. Updates do
 * nothing unless the current state is FlyAway, so a state set elsewhere is not overridden.
 */
using UnityEngine;

public class FlyAwayPigNormal : StateMachineBehaviour
{
    private Enemy target;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.FlyAway)
            return;

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Up);
        }
    }
}
