/*
 * Gives Virus its skill objects and defines two animation states for its attack. AttackStart waits
 * for its clip to end, copies curStartI into curAttackI and enters Attack. Attack turns that skill
 * on, shapes animator speed from the skill's curve, and switches to SkyMove once the skill turns
 * itself off. Leaving Attack hides the skill and, unless the enemy is still in Attack or
 * AttackEnd, resumes its path control.
 */
using UnityEngine;
public partial class Virus : ObjectBase
{
    public NormalSkill[] attacks;  
}
public class AttackStartVirus : StateMachineBehaviour
{
    Virus target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.AttackStart)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            // The index is set before the state change so AttackVirus's entry reads the chosen
            // skill.
            target.curAttackI = target.curStartI;
            target.SetState(ObjectBase.StateEnum.Attack);
        }
    }
}
public class AttackVirus : StateMachineBehaviour
{
    Virus target;
    NormalSkill attack;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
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
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (!attack.gameObject.activeSelf)
        {
            // Speed returns to 1 so SkyMove does not keep the curve's last value.
            animator.speed = 1;
            target.SetState(ObjectBase.StateEnum.SkyMove);
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
        if (target.movePathControl)
        {
            // Path movement resumes only when the attack sequence is over; staying in Attack or
            // AttackEnd keeps the path stopped.
            if (target.curStateType != ObjectBase.StateEnum.Attack && target.curStateType != ObjectBase.StateEnum.AttackEnd)
            {
                target.movePathControl.SetStop(false);
            }
        }
    }
}
