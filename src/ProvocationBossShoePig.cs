/*
 * At the end of the Provocation clip, switches the enemy on the animator's parent to Attack with
 * index 0. It also returns control to the player and ends invincibility. Nothing happens if the
 * enemy has left Provocation.
 */
using UnityEngine;

public class ProvocationBossShoePig : StateMachineBehaviour
{
    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Provocation)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.curAttackI = 0;
            target.SetState(Enemy.StateEnum.Attack);
            Player.self.IsDisControl = false;
            target.BeInvincible = false;
        }
    }
}
