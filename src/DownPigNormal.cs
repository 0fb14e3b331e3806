/*
 * Lets a knocked-down enemy finish its Down clip, then switches it to Up. The switch happens in
 * the first update where normalizedTime reaches 1 while the enemy's state is still Down.
 */
using UnityEngine;

public class DownPigNormal : StateMachineBehaviour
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

        if (target.curStateType != Enemy.StateEnum.Down)
            return;

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Up);
        }
    }
}
