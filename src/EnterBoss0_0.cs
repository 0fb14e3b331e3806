/*
 * Entry state for Boss0_0: entering plays Start on GuangTouQiangAnimator with the arrival clip.
 * After the clip's first full play, while the boss is still in Enter, the boss moves on to Walk.
 */
using UnityEngine;

/// <summary>
/// 光透钢哥登场状态
/// </summary>
public class EnterBoss0_0 : StateMachineBehaviour {
	private Boss0_0 target;
	public AudioClip QianggeCome;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }
		
        target.GuangTouQiangAnimator.Play("Start");
		SoundEffectMgr.self.SetPlayEffectAC (QianggeCome);
	}
	/// <summary>
	/// 动画播放完毕后进入行走状态
	/// </summary>
	/// <param name="animator"></param>
	/// <param name="stateInfo"></param>
	/// <param name="layerIndex"></param>
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;

        }
        // normalizedTime reaches 1 at the end of the first loop and keeps growing, so this check
        // passes on every later frame as well.
        if (stateInfo.normalizedTime >= 1)
        {
			target.SetState (Enemy.StateEnum.Walk);
        }



    }


}
