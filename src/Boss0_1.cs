/*
 * Boss enemy whose attack order changes once FollowC has died; it lights warning signs before each
 * attack and opens tutorial panels in chapter 0. Enabling it resets its flags and attack index,
 * shows the body, moves the camera and shows the HP bar. It stays invincible with buttons disabled
 * until EnterBoss0_1 finishes. Each frame SubUpdate records the FollowC death and runs SetTeach. A
 * lethal hit plays Angry and calls setDead one second later. StartDead then plays the death
 * effects, removes the boss from the shared lists, kills all enemies and deactivates the object.
 */
using System.Collections;
using UnityEngine;
using System;
/// <summary>
/// 第一章的第二个boss 订定的boss钢铁破坏王
/// 因为是初始化的时候checkAttackI，只能包qi
/// </summary>
public class Boss0_1 : Enemy
{
    public BossType bossType;

    /// <summary>
    /// Lights shown as the warning for one attack, indexed like attacks and attackConfigs.
    /// </summary>
    [Serializable]
    public class AttackSign
    {
        public Transform[] LightSign;
    }

    public AttackSign[] attackSigns;
    public Transform MyBodyTF;
    public Transform BigDaoDanTF;
    public float CameraSetDeepth;
    public float CameraSetWide;
    public float CameraSetHeigh;

    private bool isCanBeAttack;

    public AudioClip BigDaoDanTip;
    public AudioClip[] QianggeFaile;
    /// <summary>
    /// HP per bar unit from the selected chapter's BossHpConfigues entry whose bossType matches;
    /// unchanged when none matches.
    /// </summary>
    private int CurChapterBossHpOfOne;

	/// <summary>
	/// 当前攻击次数
	/// </summary>
	[System.NonSerialized]
	public int curAttackTimes;
    /// <summary>
    /// 是否已经摧毁了哥
    /// </summary>
    [System.NonSerialized]
    public bool isFollowCAlreadDead;
	/// <summary>
	/// 攻击配置表
	/// </summary>
	public AttackConfig[] attackConfigs;

	/// <summary>
	/// 循环攻击的间隔时间
	/// </summary>
	public  float loopAttackInterval;

	public float HurtNumY = 2f;
	public float HurtNumZ = 2f;

	public Animator GuangTouQiangAnimator;

    //是否已经使用果冻了
    bool IsUseRobotTank;
    //是否已经教大招了
    bool IsTeachSkill;

    protected override void SubOnEnable()
    {
        BeInvincible = true;
        IsUseRobotTank = false;
        IsTeachSkill = false;
        MyBodyTF.gameObject.SetActive(true);

        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }

        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }

        curAttackTimes = 0;
        curAttackI = 0;

        // Moves the camera to the configured depth and height; the z argument is camera z minus
        // player z minus 13.
        CameraMgr.self.SetCameraMove(false, CameraSetDeepth, CameraSetHeigh, CameraMgr.self.myTF.position.z - Player.self.myTF.position.z - 13f, 0.5f);
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        Data.self.beBtnDisable = true;

        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp,   ChapterBossEnum.Boss_钢铁破坏王);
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
			// Hits of 9999 or more change HP and the bar but spawn no floating number.
			if (attack < 9999)
			{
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

            // setDead runs one second after Angry starts; until then, the curHp <= 0 check makes
            // further hits return at once.
            if (curHp <= 0)
			{
				GuangTouQiangAnimator.Play ("Angry");
				Tool.SetCoroutine (this, () =>
				{
					setDead ();
				}, 1f);
			}
				
        }
    }

    protected override void setDead()
    {
		if (isDead) 
		{
			return;
		}
        // Set first so that a second call returns immediately.
        isDead = true;
        SetState(Enemy.StateEnum.Dead);
        if (QianggeFaile.Length > 0)
        {
            SoundEffectMgr.self.SetPlayEffectAC(QianggeFaile[UnityEngine.Random.Range(0, QianggeFaile.Length)]);
        }
    }

    protected override IEnumerator StartDead()
    {
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : 
					_Dead[i].effectPointTF.position , Quaternion.identity);
            if (_Dead[i].effectAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            if (_Dead[i].isShakeCamera)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);   
            }
            // The body is hidden together with the last effect, before that effect's wait.
            if (i == _Dead.Length - 1)
            {
                MyBodyTF.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }

        // Clearing the boss count and list happens only after all effects have played.
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        //Boss打死是个大场面，所以将所有的效果制作为一次性播放，因为考虑到小怪同时死亡
        Data.self.setAllEnemyDead();
        gameObject.SetActive(false);
    }

    protected override void SubUpdate()
    {
        // This class only ever sets the flag to true, so once FollowC has died the skip in
        // GetAttackI stays on.
        if (FollowC.self && FollowC.self.isDead && !isFollowCAlreadDead)
        {
            isFollowCAlreadDead = true;
        }
        

        SetTeach();
    }

    /// <summary>
    /// Cycles through attackConfigs like the first boss, but a full cycle waits loopAttackInterval
    /// before restarting at 0. Example: with four configs, curAttackI 3 and repeatTimes 1 reached,
    /// the index wraps to 0 with oldAttackCD = loopAttackInterval, and then becomes 2 if FollowC is
    /// dead.
    /// </summary>
    public override void GetAttackI()
    {
        //如果超过了,就继续从第一个循环
        if (curAttackTimes >= attackConfigs[curAttackI].repeatTimes)
        {
            curAttackI++;
            curAttackTimes = 0;
            if (curAttackI >= attackConfigs.Length)
            {
                curAttackI = 0;
                oldAttackCD = loopAttackInterval;
            }
            else
            {
                oldAttackCD = attacks[curAttackI].skillCd;
            }
        }
        else
        {
           oldAttackCD = attackConfigs[curAttackI].repeatInternal;    
        }


        //如果2,3技能都能攻击跳过第二个技能,如果是boss直接死亡的情况，也跳过
        if (isFollowCAlreadDead)
        {
            if (curAttackI == 0 || curAttackI == 1)
            {
                curAttackI += 2;
            }
        }
		// Lights the warning for the final index; AttackBoss0_1 turns the same lights off on
		// entry.
		SetAttackSign (true);

        if (curAttackI == 3)
        {
            SoundEffectMgr.self.SetPlayEffectAC(BigDaoDanTip);
        }
    }

    /// <summary>
    /// Toggles every light of attackSigns[curAttackI], so attackSigns needs an entry for each
    /// attack index.
    /// </summary>
    public void SetAttackSign(bool isActive)
    {
        for(int i = 0;i<attackSigns[curAttackI].LightSign.Length;i++)
        {
            attackSigns[curAttackI].LightSign[i].gameObject.SetActive(isActive);
        }
    }
    /// <summary>
    /// 教学逻辑
    /// </summary>
    private void SetTeach()
    {
        if (Data.self.isDirectStart)
        {
            return;
        }
        if (Data.self.endlessMode)
        {
            return;
        }
        if (Data.self.selectChapterI == 0)
        {
            // The ratio uses baseBlood + bloodAdd * chapter level, not maxHp. With 1000, 100 and
            // level 2 the base is 1200, so the tank panel opens once when curHp is 1020 or less,
            // unless the current player index is 4.
            if (Data.self.curPlayerI != 4 && curHp * 1f / (baseBlood + bloodAdd * Data.self.GetChapterLv()) <= 0.85f && !IsUseRobotTank)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false, null);
                IsUseRobotTank = true;
            }

            // With the same 1200 base, the skill tutorial opens once when curHp is 240 or less.
            if (curHp * 1f / (baseBlood + bloodAdd * Data.self.GetChapterLv()) <= 0.2f && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Tank1_Skill, GamePanel.self.playerSkillBtn[0].transform, Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado )
    {
        return false;
    }
}
