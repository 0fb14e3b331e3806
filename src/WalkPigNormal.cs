/*
 * Walk state for ordinary enemies. It goes Idle when the target is missing or dead, and does
 * nothing when a walk path is in use. It stops to Idle when the target is in reach and
 * GetBeInCamera(0) is true, and otherwise steps along local z at MoveSpeed.
 */
using UnityEngine;

/// <summary> 怪物行走 </summary>
public class WalkPigNormal : StateMachineBehaviour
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

        if (target.curStateType != Enemy.StateEnum.Walk)
            return;

        if (target.attackTargetObj == null || target.attackTargetObj.isDead)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        {
            if (target.isNeedWalkPath)
                return;
           
            if (!target.isDontAttack && target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    // Because of this check an enemy keeps walking, even in reach, whenever
                    // GetBeInCamera(0) is false.
                    if (target.GetBeInCamera(0))
                    {
                        target.SetState(Enemy.StateEnum.Idle);
                        return;
                    }
                }
            }

            // Enemies with isNeedRotate always move along local forward; the rest move forward
            // when facing right and backward when facing left.
            if (target.isNeedRotate || (!target.isNeedRotate && target.IsFaceRight))
            {
                target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            }
            else
            {
                target.myTF.Translate(Vector3.back * target.MoveSpeed * Tool.deltaTime);
            }
        }
    }
}
