/*
 * Animator state behaviour for Boss0_0's attack states. On entry it activates the skill at the
 * boss's curAttackI, and each frame it sets the animator speed from that skill's curve. Once the
 * skill object is inactive again it restores normal speed and returns the boss to Idle. The boss
 * component is read from the animator's parent once and cached.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥攻击状态
/// </summary>
public class AttackBoss0_0 : StateMachineBehaviour {

    private Boss0_0 target;
	private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }

		attack = target.attacks[target.curAttackI];
		attack.gameObject.SetActive(true);

        if (target.curAttackI == 0)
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

        // Speed follows the curve only while it is above zero, so an animator paused at speed 0
        // stays paused.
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
        // Leaving a state whose name is not "Attack" plus the current index resets the AttackI
        // parameter to -1 and leaves the skill object as it is.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            animator.SetInteger("AttackI", -1);
            return;
        }
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
