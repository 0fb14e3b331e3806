/*
 * Runs an elite eye enemy's attack animation state. On entry it turns on the skill object chosen
 * by the owner's current attack index. Each frame it shapes animator speed from that skill's
 * curve, and it sends the owner to Idle once the skill object turns itself off. Leaving the state
 * hides the skill object if it is still active.
 */
using UnityEngine;
public class AttackEliteEyeEnemy : StateMachineBehaviour
{
    EliteEyeEnemy target;
    NormalSkill attack;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EliteEyeEnemy>();
        }
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Attack)
        {
            return;
        }
        if (animator.speed > 0)
        {
            // Speed is sampled from the skill curve at the clip's normalized time, for example the
            // curve value at 0.5 halfway through; the speed > 0 guard leaves an animator paused at
            // speed 0 untouched.
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1;
            target.SetState(ObjectBase.StateEnum.Idle);
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack != null)
        {
            if (attack.gameObject.activeSelf)
            {
                attack.gameObject.SetActive(false);
            }
        }
    }
}
