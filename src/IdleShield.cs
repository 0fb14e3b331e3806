/*
 * Idle state for Monster_Shield enemies. Entry sets the ShieldValue animator float to 1 or 0 from
 * beShieldIng. A shielded enemy may walk only stopTm seconds after entry; an unshielded one gets
 * startTm 0 and can walk at once. With no target the update does nothing.
 */
using UnityEngine;

///<summary> 重装士兵_等待 </summary>
public class IdleShield : StateMachineBehaviour
{
    private Monster_Shield target;
    public float stopTm;

    private float startTm;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }

        animator.SetFloat("ShieldValue", target.beShieldIng ? 1 : 0);
        startTm = target.beShieldIng ? (Tool.time + stopTm) : 0;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Idle || target.attackTargetObj == null)
            return;

        if (target.attackTargetObj != null)
        {
            // While in reach it tries Attack whenever the cooldown allows and otherwise waits,
            // never walking.
            if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
            {
                if (target.oldAttackCD <= 0)
                    target.SetState(Enemy.StateEnum.Attack);
                return;
            }
        }

        if (Tool.time >= startTm)
        {
            target.SetState(Enemy.StateEnum.Walk);
        }
    }
}
