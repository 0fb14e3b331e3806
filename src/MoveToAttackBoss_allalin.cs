using UnityEngine;

/// <summary>
/// Charges forward until within this attack's range of its target, then attacks.
/// </summary>
public class MoveToAttackBoss_allalin : StateMachineBehaviour
{
	private BOSS_allalin target;
    /// <summary>
    /// Indexed by curAttackI, so it needs at least as many entries as the highest index used.
    /// </summary>
    public float[] attackRs;
    public AudioClip walkAC;// 走路音效
    public float moveSpeed = 20f;

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();

        SoundEffectMgr.self.SetPlayloopAC(walkAC);

    }

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.MoveToAttack)
			return;

        // Only the z gap counts; height and side offset are ignored.
        if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= attackRs[target.curAttackI])
        {
            // Stops the looping walk sound started on entry and ends the invincibility set by the
            // roar.
            SoundEffectMgr.self.SetPlayloopAC(false);
            target.BeInvincible = false;
            target.SetAnimParam(Enemy.StateEnum.Attack);
        }
        else
        {
            target.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
        }
	}
}
