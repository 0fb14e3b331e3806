/*
 * Decides each frame whether an idle enemy attacks or walks. If attacking is allowed and the
 * target is within reach along z, SetAttack is called; otherwise the enemy is sent to Walk at
 * once.
 */
using UnityEngine;

/// <summary> 怪物等待 </summary>
public class IdlePigNormal : StateMachineBehaviour
{

    protected Enemy target;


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

        if (target.curStateType != Enemy.StateEnum.Idle)
            return;

        if (!target.isDontAttack && target.attackTargetObj != null)
        {
            if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
            {
                SetAttack(animator, stateInfo, layerIndex);
                return;
            }
        }

        // Reached whenever the attack test fails, including when there is no target, so the enemy
        // leaves Idle for Walk.
        target.SetState(Enemy.StateEnum.Walk);
    }

    /// <summary>
    /// Overridable hook; the base version enters Attack only once oldAttackCD has run out, and
    /// until then the enemy stays Idle and retries next frame.
    /// </summary>
    virtual protected void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.oldAttackCD <= 0)
            target.SetState(Enemy.StateEnum.Attack);
    }
}
