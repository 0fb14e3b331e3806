/*
 * Animator state behaviour that runs BossFly's attacks as a chain, each step taken once the
 * current skill object is inactive. Attack 0 leads straight into attack 1, attack 1 hands over to
 * SkyMove and attack 2 to AttackEnd. While a skill runs, the animator speed follows its
 * SkillAnimSpeed curve. On exit the skill and AttackBackThrowAni are hidden and the path mover may
 * resume.
 */
using UnityEngine;

public class AttackBossFly : StateMachineBehaviour {

    private BossFly target;
    private NormalSkill attack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }

        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1f;
            //第一次攻击完毕后进入第二阶段
            if(target.curAttackI == 0)
            {
                // Entering Attack again with the index already at 1 makes the next OnStateEnter
                // activate attacks[1].
                target.curAttackI = 1;
                target.SetState(ObjectBase.StateEnum.Attack);
            }
            else if(target.curAttackI == 1)
            {

                target.SetState(ObjectBase.StateEnum.SkyMove);
            }
            else if(target.curAttackI == 2)
            {
                target.SetState(ObjectBase.StateEnum.AttackEnd);
            }
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
        target.AttackBackThrowAni.gameObject.SetActive(false);
        if (target.movePathControl)
        {
            // The path mover stays stopped while the boss is in Attack or AttackEnd, so movement
            // resumes only after the chain is over.
            if (target.curStateType != ObjectBase.StateEnum.Attack && target.curStateType != ObjectBase.StateEnum.AttackEnd)
            {
                target.movePathControl.SetStop(false);
            }
        }
        
        
    }

}
