/*
 * Runs a boss that has a car animator (carAni) and three pigs, and leaves every pig animation to
 * the ThreePigMgr on the same object. When enabled, it locks player input, makes the boss
 * invincible and shows the HP bar. After provocationDelay it starts the pigs' entrance taunt. The
 * animator state behaviours then move it from Walk to Provocation to Attack. Special attack 1
 * repeats a set number of volleys, and special attack 2 then repeats a random number, each paced
 * by SetOverSpecialAttack1/2. On death the pigs run Down, LandProvocation and LandEscape until
 * SetOverEscape disables the boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class BossShoePig : Enemy
{
    public Animator carAni;
    public Animator gunAni;

    public Transform[] RedBodyTF;

    public Transform BossCamera;

    public BossType bossType;
    /// <summary>
    /// HP per bar segment for this bossType, copied from the selected chapter's BossHpConfigues in
    /// SubOnEnable; it is left unchanged when no entry matches.
    /// </summary>
    private int CurChapterBossHpOfOne;

    [CNName("特殊攻击1次数")]
    public int specialAttack1Time;
    [CNName("特殊攻击1间隔")]
    public float specialAttack1Interval;
    [NonSerialized]
    public int mSpecialAttack1Time;

    [CNName("特殊攻击2次数下限")]
    public int specialAttack2Min;
    [CNName("特殊攻击2次数上限")]
    public int specialAttack2Max;
    [CNName("特殊攻击2间隔")]
    public float specialAttack2Interval;
	[CNName("进场动画延迟")]
	public float provocationDelay;
    /// <summary>
    /// Target volley count for special attack 2, rolled by SetSpecialAttack2Times;
    /// mSpecialAttack2Time counts up toward it.
    /// </summary>
    private int speciaAttack2Time;
    [NonSerialized]
    public int mSpecialAttack2Time;

    public float escapeSpeed;

    public GameObject deadEffect;

    public GameObject telescopeObj;

    public AudioClip escapeAudio;

    [NonSerialized]
    public ThreePigMgr threePigMgr;

    /// <summary>
    /// One-shot flags for the chapter-0 tutorial prompts in SetTeach, reset on every enable so they
    /// can fire again on a replay.
    /// </summary>
    private bool IsUseRobotTank;
    private bool IsTeachSkill;
    public float HurtNumY = 2;//掉血数字随机范围
     public float HurtNumZ = 2;
    protected override void SubOnEnable()
    {
        IsUseRobotTank = false;
        IsTeachSkill = false;

        carAni.gameObject.SetActive(true);

        threePigMgr = GetComponent<ThreePigMgr>();
        Data.self.curAttackBossNum++;
        // Takes the first config whose bossType matches; any later duplicates are ignored.
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            { 
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Warns when the segment is so small that about 98 or more would be needed; for example,
        // curHp 9800 with BossHpOfOne 100 gives 98.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        // ProvocationBossShoePig clears invincibility and restores player control when the boss's
        // taunt clip ends.
        BeInvincible = true;
        WDebug.WLog("玩家失控_BossShoePig");
        Player.self.IsDisControl = true;
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        Data.self.beBtnDisable = true;
        if (!Data.self.isDirectStart)
        {
            // The first display splits maxHp into fifths, so maxHp 1000 shows 200 per segment;
            // later updates in SetReceiveAttack use CurChapterBossHpOfOne instead.
            GamePanel.self.showBossHp(curHp, maxHp / 5, maxHp, ChapterBossEnum.Boss_捣蛋猪大王);
        }

        Tool.SetCoroutine(this, () =>
        {
            threePigMgr.SetComeProvocation();
        }, provocationDelay);
    }

    public override void SetComeState()
    {
        myAnimator.Play("Walk", -1, 0);
        curStateType = StateEnum.Walk;
    }

    protected override void setDead()
    {
        if (isDead)
            return;
        isDead = true;
        StartCoroutine(StartDead());
    }

    protected override IEnumerator StartDead()
    {
        // Pigs are parented to this object at local zero before their Down animation; SetDown also
        // plays both death sounds.
        threePigMgr.SetDead();
        threePigMgr.SetDown();
        BeInvincible = true;
        WDebug.WLog("玩家失控_BossShoePig");
        Player.self.IsDisControl = true;
        // Dead is set after waiting for the end of the frame; DeadBossShoePig calls SetOverDead
        // once the Dead clip has played through.
        yield return new WaitForEndOfFrame();
        SetState(StateEnum.Dead);
        Data.self.setAllEnemyDead();
    }

    protected override void SubUpdate()
    {
        SetTeach();
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits on a boss already at 0 HP, non-positive damage, and any damage while invincible
        // (entrance and death) change nothing.
        if (curHp <= 0 || attack <= 0)
            return;

        if (BeInvincible)
        {
            return;
        }
        curHp -= attack;

        // Damage numbers appear only below 9999, so huge hits lower HP without a popup; the popup
        // is jittered by up to HurtNumY and HurtNumZ around bodyCenterV3.
        if (attack < 9999)
        {
            Vector3 pos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY),//掉血数字在y上随机偏移
                                                          bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));//掉血数字在z上随机偏移

            if (!Data.self.isDirectStart)
            {//掉血数字
                if (isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, pos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, pos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }

        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_捣蛋猪大王);
        }

        if (curHp > 0)
        {
            // Red hits only turn on the RedBodyTF objects and keep the current state. Other types,
            // except the enum's zero value, switch to Hurt, which HurtBossShoePig turns into all
            // pigs playing Hurt and then a normal attack.
            switch (hurtType)
            {
                case HurtType.Red:
                    for (int i = 0; i < RedBodyTF.Length; i++)
                    {
                        RedBodyTF[i].gameObject.SetActive(true);
                    }
                    break;
                default:
                    if (hurtType != default(HurtType))
                    {
                        SetState(StateEnum.Hurt);
                    }
                    break;
            }
        }
        else
        {
            setDead();
        }
    }

    /// <summary>
    /// Each call plays SpecialMiddle variant 0 on every pig, counts one more volley and enters
    /// Attack with index 1; SpecialStart resets the counter before the first call.
    /// </summary>
    public void SetSpecialAttack1()
    {
        threePigMgr.SetSpecialAttack(0);
        mSpecialAttack1Time++;
        curAttackI = 1;
        SetState(StateEnum.Attack);
    }

    public void SetSpecialAttack2()
    {
        threePigMgr.SetSpecialAttack(1);
        mSpecialAttack2Time++;
        curAttackI = 2;
        SetState(StateEnum.Attack);
    }

    public void SetSpecialAttack2Times()
    {
        // With integers the upper bound of Random.Range is excluded, so Min 2 and Max 5 give 2, 3
        // or 4 volleys.
        speciaAttack2Time = UnityEngine.Random.Range(specialAttack2Min, specialAttack2Max);
    }

    /// <summary>
    /// Ends one volley by dropping to Idle. It schedules the next volley after
    /// specialAttack1Interval until the count reaches specialAttack1Time, then plays the pigs'
    /// SpecialEnd. With specialAttack1Time 3, the third volley ends the series.
    /// </summary>
    public void SetOverSpecialAttack1()
    {
        SetState(StateEnum.Idle);
        if (mSpecialAttack1Time < specialAttack1Time)
        {
            Tool.SetCoroutine(this, () =>
            {
                SetSpecialAttack1();
            }, specialAttack1Interval);
        }
        else
        {
            threePigMgr.SetSpecialAttackEnd();
        }
    }

    public void SetOverSpecialAttack2()
    {
        SetState(StateEnum.Idle);
        if (mSpecialAttack2Time < speciaAttack2Time)
        {
            Tool.SetCoroutine(this, () =>
            {
                SetSpecialAttack2();
            }, specialAttack2Interval);
        }
        else
        {
            threePigMgr.SetSpecialAttackEnd();
        }
    }

    public void SetOverDead()
    {
        // Runs on every update after the Dead clip completes; hiding the car makes the effect and
        // the escape sound, delayed 2 seconds, happen only once.
        if (carAni.gameObject.activeSelf)
        {
            carAni.gameObject.SetActive(false);
            if (deadEffect)
            {
                deadEffect.SetActive(true);
            }
            Tool.SetCoroutine(this, () =>
            {
                SoundEffectMgr.self.SetPlayEffectAC(escapeAudio);
            }, 2);
        }
    }

    /// <summary>
    /// Last step of the escape: hides the boss and removes it from the boss count and the ground
    /// enemy list. Only in endless mode or chapter index 24 does it also move the camera and return
    /// player control here.
    /// </summary>
    public void SetOverEscape()
    {
        gameObject.SetActive(false);
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        if (Data.self.endlessMode || Data.self.selectChapterI == 24)
        {
            CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
            Player.self.IsDisControl = false;
        }
    }

    public override void GetAttackI()
    {
    }

    /// <summary>
    /// Prompts appear only in chapter index 0, outside endless and direct-start modes. With maxHp
    /// 1000, the tank trial panel opens once at curHp 900 or less, unless the player index is
    /// already 4. The skill tutorial opens once at 300 or less.
    /// </summary>
    private void SetTeach()
    {
        if (Data.self.endlessMode || Data.self.isDirectStart) return;
        if (Data.self.selectChapterI == 0)
        {
            if (Data.self.curPlayerI != 4)
            {
                float hp = curHp * 1f / maxHp;

                if (hp <= 0.9f && !IsUseRobotTank)
                {
                    PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false, null);
                    IsUseRobotTank = true;
                }
            }

            if (curHp * 1f / maxHp <= 0.3f && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Tank1_Skill, GamePanel.self.playerSkillBtn[0].transform, Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }
}
