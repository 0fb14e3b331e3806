/*
 * Finishes a getting-up clip and returns the enemy to Idle. After Down or FlyAway switches to Up,
 * this waits for normalizedTime to reach 1 while the state is still Up, then sets Idle.
 */
using UnityEngine;

public class UpPigNormal : StateMachineBehaviour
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

        if (target.curStateType != Enemy.StateEnum.Up)
            return;

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
