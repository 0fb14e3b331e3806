/*
 * Runs the enemy's attack state in one of two modes. With attack objects, entry enables the one at
 * curAttackI, and each update drives the animator speed from that attack's curve. The state
 * returns to Idle once that object turns itself off, and exit disables it. With no attack objects,
 * damage is dealt directly on a countdown while the target is in reach, and the enemy falls back
 * to Walk otherwise.
 */
using UnityEngine;

/// <summary> 怪物攻击 </summary>
public class AttackPigNormal : StateMachineBehaviour
{
    private Enemy target;
    private NormalSkill attack;
    /// <summary>
    /// Countdown in seconds to the next direct hit; starts at 2 and is reset to newAttackCD on
    /// entry in the no-attack-object mode and after every hit.
    /// </summary>
    private float attckeCD = 2;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        if (target.attacks.Length > 0)
        {
            attack = target.attacks[target.curAttackI];
            attack.gameObject.SetActive(true);
        }
        else
        {
            attckeCD = target.newAttackCD;
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Attack)
            return;

        if (attack != null)
        {
            // Speed is only driven while positive, so an animator held at speed 0 stays paused.
            if (animator.speed > 0)
                animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

            if (!attack.gameObject.activeSelf)
            {
                // Speed goes back to 1 before leaving so the next state does not inherit the
                // curve's last value.
                animator.speed = 1;
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
        else
        {
            if (target.attackTargetObj != null)
            {
                float temMZ = target.myTF.position.z;
                float temTZ = target.attackTargetObj.myTF.position.z;
                float temTW = target.attackTargetObj.myTFWidth;
                float tempCAD = target.canAttackDis;
                // In reach when the z gap is within the target's width, or differs from that width
                // by less than canAttackDis; e.g. gap 5, width 3, canAttackDis 2.5 gives |5-3| = 2
                // < 2.5, so it counts as in reach.
                if (Mathf.Abs(temMZ - temTZ) <= temTW ||
                    Mathf.Abs(Mathf.Abs(temMZ - temTZ) - temTW) < tempCAD)
                    AttacTag();
                else
                {
                    WDebug.WLog("设置怪物idel");
                    animator.speed = 1;
                    target.SetState(Enemy.StateEnum.Walk);
                }
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack != null && attack.gameObject.activeSelf)
            attack.gameObject.SetActive(false);
    }

    void AttacTag()
    {
        if (!target.isDead)
        {
            attckeCD -= Time.deltaTime;

            if (attckeCD <= 0)
            {
                // Damage goes straight to the target with a zero vector, then the countdown
                // restarts from newAttackCD.
                target.attackTargetObj.SetReceiveAttack(target.GetDamage(),
                                                        Vector3.zero, false,
                                                        HurtType.Red, 0, false);
                attckeCD = target.newAttackCD;
            }
        }
    }
}
