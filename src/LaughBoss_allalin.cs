using UnityEngine;

/// <summary>
/// Laugh before the leap; the boss stays invincible until LandUp clears it.
/// </summary>
public class LaughBoss_allalin : StateMachineBehaviour
{
	private Enemy target;
    public AudioClip laughAC;// 音效

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<Enemy>();

		target.BeInvincible = true;//变成无敌状态
        SoundEffectMgr.self.SetPlaySpeakAC(laughAC);
    }

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.Laugh)
			return;

		if(stateInfo.normalizedTime >= 1)
		{
			// Laugh always leads into the leap (Up), the only way into the Down slam.
			target.SetState(Enemy.StateEnum.Up);
        }
	}
}
