/*
 * Returns a pig to Idle when its SpecialEnd clip completes. For pig id 0 it also picks the boss's
 * next move: after special attack 1 (attackI 1) it prepares special attack 2, and after special
 * attack 2 it returns the boss to a normal attack.
 */
using UnityEngine;

public class SpecialEnd : StateMachineBehaviour
{
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.SpecialEnd)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
            // Only one pig decides, so the follow-up runs once even though two pigs play
            // SpecialEnd.
            if (target.id == 0)
            {
                if (target.bossShoePig.threePigMgr.attackI == 1)
                {
                    target.bossShoePig.threePigMgr.SetSpecialAttack2Ready();
                }
                else if (target.bossShoePig.threePigMgr.attackI == 2)
                {
                    target.bossShoePig.curAttackI = 0;
                    target.bossShoePig.SetState(Enemy.StateEnum.Attack);
                }
            }
        }
    }
}
