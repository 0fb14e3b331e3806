/*
 * Drives an enemy's dash animation state. On entry it sets the dash length from the z gap to the
 * player and the dash speed, makes the enemy invincible and starts a looping dash sound. Each
 * frame it then moves the enemy forward until it reaches its attack target or the time runs out,
 * and in either case it hands over to Roar.
 */
using UnityEngine;

public class DashMonster3 : StateMachineBehaviour
{
    private Enemy target;
    public float dashSpeed;
    private float endDashTm;
    public int dashhurt;
    public HurtType hurtType;
	public AudioClip dashAC;
	
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();   
        }
		// The timer uses the player's z, not attackTargetObj's; e.g. a gap of 12 units at
		// dashSpeed 6 ends the dash 2 seconds from now.
		float dtm = Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z);
        float tm = dtm / dashSpeed; 
        endDashTm = tm + Tool.time;

        target.BeInvincible = true;
		SoundEffectMgr.self.SetPlayloopAC(dashAC);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dash)
        {
            return;
        }
        if (Tool.time >= endDashTm)
        {
            target.SetState(Enemy.StateEnum.Roar);
        }
        else
        {
            if (target.attackTargetObj != null)
            {
                // A hit counts when the target's z lies within its own width of the enemy, or when
                // the gap minus that width is below canAttackDis. Both branches deal dashhurt once
                // and end the dash in Roar.
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth)
                {
                    target.attackTargetObj.SetReceiveAttack(dashhurt, Vector3.zero, false, hurtType);
                    target.SetState(Enemy.StateEnum.Roar);
                }
                else
                if (Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    target.attackTargetObj.SetReceiveAttack(dashhurt, Vector3.zero, false, hurtType);
                    target.SetState(Enemy.StateEnum.Roar);
                }
                else
                {
                    target.myTF.Translate(Vector3.forward * (dashSpeed * Tool.deltaTime));   
                }
            }   else
            {
                
                target.myTF.Translate(Vector3.forward * (dashSpeed * Tool.deltaTime));

            }

        }
    }
}
