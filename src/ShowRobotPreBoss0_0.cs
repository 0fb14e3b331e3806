/*
 * State that follows Boss0_0's death when a bigger boss comes next. Entering plays Angry with its
 * clip and clears the isSet flag. Once the clip has played, it schedules, after showBossDelay
 * seconds on the boss, the spawning of BigBoss at the boss position, its SpawnInit and the
 * deactivation of this boss.
 */
using UnityEngine;

/// <summary>
/// 钢甲破坏王预挡攻击动画并登场
/// </summary>
public class ShowRobotPreBoss0_0 : StateMachineBehaviour {
	private Boss0_0 target;
    public AudioClip QianggeAngry;
    public GameObject BigBoss;

    /// <summary>
    /// 延迟多少秒时间创建Boss2_2_Physical
    /// </summary>
    public float showBossDelay = 1f;

    private bool isSet;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }

		//播放愤怒动画
		target.GuangTouQiangAnimator.Play("Angry");
        SoundEffectMgr.self.SetPlayEffectAC(QianggeAngry);
        isSet = false;
        
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.ShowRobotPre)
        {
            return;
        }
        
		// isSet limits scheduling to once per entry, even though normalizedTime stays at or above
		// 1 on later frames.
		if(isSet == false)
        {
            if (stateInfo.normalizedTime >= 1)
            {
                isSet = true;

				Tool.SetCoroutine(target, () =>
				{
                    //然后创建Boss2_2,这里论手速，别后面动画做复杂了
                    Enemy enemyC = Data.self.objectPool.SetSpawn(BigBoss, target.myTF.position,
                        Quaternion.identity).gameObject.GetComponent<Enemy>();

                    // SpawnInit is skipped when the spawned object has no Enemy component; the old
                    // boss is still switched off.
                    if(enemyC)
                    {
                        enemyC.SpawnInit(false,IdleType.Idle0);
                    }

                    target.gameObject.SetActive(false);
                }, showBossDelay);
            }
        }
    }
}
