/*
 * Entering the boss's Hurt state makes all pigs play Hurt on every entry. When the Hurt clip
 * completes while the boss is still in Hurt, the boss resumes with a normal attack (index 0).
 */
using UnityEngine;

public class HurtBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
        target.threePigMgr.SetHurt();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Hurt)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.curAttackI = 0;
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
