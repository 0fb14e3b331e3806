/*
 * Runs one boss attack from an Animator state. Entering picks the attack object at the boss's
 * curAttackI and switches it on. Each frame, the attack's curve sets the animation speed. Once the
 * attack object switches itself off, the boss moves to the follow-up for that index.
 */
using UnityEngine;

public class AttackBossShoePig : StateMachineBehaviour
{
	BossShoePig target;
	NormalSkill attack;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BossShoePig>();
		}
		//生成攻击
		this.attack = target.attacks[this.target.curAttackI];
		attack.gameObject.SetActive(true);
        if (target.curAttackI == 0)
        {
            target.gunAni.SetBool("Attack",true);
        }
	}

	//已经播放帧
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
		// A speed of zero stays at zero, so a paused animator is not restarted by the curve.
		if (animator.speed > 0)
		{
			animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
		}
		if (attack.gameObject.activeSelf == false)
		{
			//已经播放
			animator.speed = 1;
			// Index 0 returns to Idle, and 1 and 2 hand over to the boss's own finish methods. Any
			// other index only resets the speed.
			if (this.target.curAttackI == 0)
			{
                target.gunAni.SetBool("Attack",false);
                target.SetState(Enemy.StateEnum.Idle);
                target.threePigMgr.SetSpecialAttack1Ready();
                
			}
			else if (this.target.curAttackI == 1)
			{
				target.SetOverSpecialAttack1();
			}
			else if (this.target.curAttackI == 2)
			{
				target.SetOverSpecialAttack2();
			}
			
		}
	}

	//状态结束
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		//播放完毕 重置
		if (attack.gameObject.activeSelf == true)
		{
			// Leaving the state before the attack ends switches the attack off, so it does not
			// keep running into the next state.
			attack.gameObject.SetActive(false);
		}
	}
}
