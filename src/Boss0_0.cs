/*
 * Boss enemy with a scripted entrance; when IsHaveBigBoss is set, it hands over to a second boss
 * after it dies. Enabling it turns on the boss camera, locks player control and buttons, makes it
 * invincible and looks up the per-chapter HP unit used by the HP bar. The Walk state behaviour
 * lifts these locks later. Damage lowers curHp, spawns floating numbers and refreshes the bar. At
 * zero, setDead starts StartDead, which plays the death effects in order and then either moves to
 * ShowRobotPre or deactivates the object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 第一章 boss 光透钢哥
/// </summary>
public class Boss0_0 : Enemy
{
    public BossType bossType;
    public Transform BossCamera;
    /// <summary>
    /// 当前攻击方式，攻击次数
    /// </summary>
    [System.NonSerialized]
    public int curAttackTimes;
    /// <summary>
    /// 攻击方式配置表
    /// </summary>
    public AttackConfig[] attackConfigs;
    [Header("目前不呈现阴影")]
	/// <summary>
	/// 身体上所有的tf
	/// </summary>
	public Transform[] BodyTF;
	/// <summary>
	/// 天空降临后面是否有大boss
	/// </summary>
    public bool IsHaveBigBoss;
	/// <summary>
	/// HP per bar unit, taken from the first BossHpConfigues entry of the selected chapter whose
	/// bossType matches; it keeps its previous value when no entry matches.
	/// </summary>
	private int CurChapterBossHpOfOne;


	public float HurtNumY = 2f;
	public float HurtNumZ = 2f;

	public Animator GuangTouQiangAnimator;
 
	public AudioClip WalkAudioClip;


    protected override void SubOnEnable()
    {
        // Counted up here and counted down in setDead only when no big boss follows.
        Data.self.curAttackBossNum++;
        BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;

        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Integer division: for example, curHp 5000 with a unit of 50 gives 100, which logs the
        // warning.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        

        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(true);
        }
        BeInvincible = true;
        curAttackTimes = 0;
        WDebug.WLog("玩家失控_BOSS00");
        Player.self.IsDisControl = true;
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        Data.self.beBtnDisable = true;
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_钢铁破坏王);
        }
    }
    
    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0f,bool isSetDeadLine = false)
    {
        if (curHp <= 0)
        {
            return;
        }
        if (attack <= 0)
        {
            return;
        }
        if (BeInvincible)
        {
            return;
        }
        else
        {
			curHp -= attack;
			// Hits of 9999 or more still lower HP and refresh the bar but show no floating number.
			if(attack < 9999)
			{
				// The number appears at the body centre, shifted at random by up to HurtNumY
				// vertically and HurtNumZ in depth.
				var TempV3 = new Vector3 (bodyCenterV3.x,
					bodyCenterV3.y + UnityEngine.Random.Range (-HurtNumY, HurtNumY),
					bodyCenterV3.z + UnityEngine.Random.Range (-HurtNumZ, HurtNumZ));
				if (Data.self.isDirectStart == false) 
				{
					if (isCrit) {
						Data.self.uiPool.SetSpawn (Data.self.uiCriticalHurtNumObj, TempV3, Quaternion.identity).GetComponent<UINumber> ().SetImaNum (attack);
					} else {
						Data.self.uiPool.SetSpawn (Data.self.uiHurtNumObj, TempV3, Quaternion.identity).GetComponent<UINumber> ().SetImaNum (attack);
					}	
				}
			}

            if (!Data.self.isDirectStart)
            {
                GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp,   ChapterBossEnum.Boss_钢铁破坏王);
            }

            if (curHp <= 0)
            {
                setDead();
            }
        }
    }

    protected override void setDead()
    {
		if (isDead) 
		{
			return;
		}
		if (!IsHaveBigBoss)
		{
            Data.self.curAttackBossNum--;
        }
		SetState(Enemy.StateEnum.Idle);
		Data.self.curGroundEnemyBionts.Remove (this);
		StartCoroutine (StartDead ());
    }

	protected override IEnumerator StartDead ()
	{
		for (int i = 0; i < _Dead.Length;i++)
		{
			Data.self.objectPool.SetSpawn ( _Dead [i].EffectObj, _Dead [i].effectPointTF == null ? bodyCenterV3 : 
					_Dead[i].effectPointTF.position ,Quaternion.identity);
			if(_Dead[i].effectAC != null)
				SoundEffectMgr.self.SetPlayEffectAC (_Dead[i].effectAC);
			yield return new WaitForSeconds (_Dead[i].EffectCD);
		}

		for (int i = 0; i < BodyTF.Length; i++)
		{
			BodyTF[i].gameObject.SetActive(false);
		}

		// With a follow-up boss the object stays active, so the ShowRobotPre state can spawn that
		// boss; otherwise it is switched off.
		if (IsHaveBigBoss)
		{
			SetState (StateEnum.ShowRobotPre);
			WDebug.WLog("玩家失控_Boss00");
		
			Player.self.IsDisControl = true;
		}
		else
		{
			gameObject.SetActive (false);
		}
		// isDead is set only after every death effect and its wait have finished.
		isDead = true;
	}

    /// <summary>
    /// Each call either keeps the current attack and waits repeatInternal, or, once curAttackTimes
    /// reaches repeatTimes, moves to the next config, wraps past the end to 0 and waits that
    /// skill's skillCd. Example: with three configs, curAttackI 2, repeatTimes 2 and curAttackTimes
    /// 2, the index becomes 3, wraps to 0, curAttackTimes becomes 0 and oldAttackCD becomes
    /// attacks[0].skillCd.
    /// </summary>
    public override void GetAttackI()
    {
        //如果超过了,就继续从第一个循环
        if (curAttackTimes >= attackConfigs[curAttackI].repeatTimes)
        {
            curAttackI++;
            if (curAttackI >= attackConfigs.Length)
            {
                curAttackI = 0;
            }
            curAttackTimes = 0;
            oldAttackCD = attacks[curAttackI].skillCd;
        }
        else
        {
            oldAttackCD = attackConfigs[curAttackI].repeatInternal;
            
        }
    }

    /// <summary>
    /// Returns false for every tornado, so this boss is never pulled in.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado )
    {
        return false;
    }

}
