/*
 * Charge attack. On entry the enemy's collider becomes a trigger and it is tweened along z by
 * moveDistance, toward negative z when facing right and positive z otherwise. When the tween
 * completes it damages its target, then deals its own current hp to itself. Update and exit do
 * nothing.
 */
using UnityEngine;
using DG.Tweening;
using CNAttributeTool;

/// <summary> 怪物攻击 </summary>
public class JiMuFeiJiAttack : StateMachineBehaviour
{
    private Enemy target;

    [CNName("动撞击移动距离", false)]
    public float moveDistance;
    [CNName("撞击移动速度", false)]
    public float moveSpeed;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
            
        }

        WDebug.WLog("积木飞机朝向" + target.IsFaceRight);
        target.GetComponent<CapsuleCollider>().isTrigger = true;
        // SetSpeedBased turns moveSpeed into units per second rather than a duration; e.g.
        // moveDistance 10 at speed 5 takes 2 seconds.
        target.transform.DOMoveZ(target.transform.position.z + (target.IsFaceRight == true ? -moveDistance : moveDistance), moveSpeed).SetEase(Ease.Linear).SetSpeedBased().OnComplete
        (
            delegate
            {
                //攻击目标
                target.attackTargetObj.SetReceiveAttack(target.GetDamage(),
                                                        Vector3.zero, false,
                                                        HurtType.Red, 0, false);

                //自我死亡
                target.SetReceiveAttack(target.curHp,
                                                        Vector3.zero, false,
                                                       HurtType.Red, 0, false);

            }
        );
    }

 
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      


    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


    }





}
