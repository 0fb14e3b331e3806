/*
 * Animator state behaviour for Boss0_1's attacks, built like the Boss0_0 attack state: entry
 * activates attacks[curAttackI], updates scale the animator speed by the skill's curve, and the
 * boss returns to Idle once the skill object goes inactive. It also turns off the warning lights
 * that GetAttackI lit for that index, hides BigDaoDanTF during attack 3 and shows it again on
 * exit.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥攻击状态
/// </summary>
public class AttackBoss0_1 : StateMachineBehaviour {

    private Boss0_1 target;
	private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_1>();
        }

		attack = target.attacks[target.curAttackI];
		attack.gameObject.SetActive(true);
        // Must run while curAttackI still holds the index GetAttackI lit the lights for, since
        // SetAttackSign works on the current index.
        target.SetAttackSign(false);//先关掉预兆

        if (target.curAttackI == 3)
        {
            target.BigDaoDanTF.gameObject.SetActive(false);
        }

        //第一个技能和最后一个技能，有摧毁哥跟斗士时挥拳
        if (target.curAttackI == 0 || (target.curAttackI == 2 && target.isFollowCAlreadDead) )
        {
            target.GuangTouQiangAnimator.Play("Happy");
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            return;
        }

        if (animator.speed > 0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }

        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1f;
            target.SetState(Enemy.StateEnum.Idle);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            animator.SetInteger("AttackI", -1);
            return;
        }
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }

        // Shown again after every attack state that matches by name, not only after attack 3.
        target.BigDaoDanTF.gameObject.SetActive(true);
    }
}
