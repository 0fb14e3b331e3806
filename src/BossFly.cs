using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// 飞行Boss. On the ground (EnemyCreat) it transforms and taunts, then takes hits in Idle; below landGasHpRate of
/// its HP it taunts again, sprays gas (LandGas), takes off (LandSky) and waits in the sky (SkyIdle) while the plane
/// follows; after the sky gas it escapes. In a fly wave (FlyEnemyWaveCreat) it flies its path and attacks where
/// the path says (PathControl). Its states go to the Animator's StateI; the state behaviours drive Transform,
/// Provocation, SkyIdle, SkyGas and Attack, UpdateLogic the states that have none.
/// </summary>
public class BossFly : ObjectBase
{
    public BossType bossType;
    [Header("普通技能")]
    public NormalSkill[] attacks;
    public Transform shootTargetPoint;
    [CNName("攻击时的后抛动画")]
    public GameObject AttackBackThrowAni;
    [CNName("手脚(变身时出现)")]
    public GameObject[] armAndLegs = new GameObject[0];
    [CNName("血量低于该比例时嘲讽后喷气升空")]
    public float landGasHpRate = 0.5f;

    [Header("天空喷气")]
    public AudioClip GasAudioClip;
    public GameObject SkyGasAniObj;
    public Transform SkyGasAniPos;
    [CNName("喷气动画循环次数")]
    public int GasAniLoops = 3;

    [Header("逃跑")]
    public GameObject escapeEffect;
    public GameObject bossEscapeCamera;
    [NonSerialized]
    public Animator bossEscapeCameraAni;

    [NonSerialized]
    public bool beProvacation;//下一次嘲讽后喷气升空
    [NonSerialized]
    public bool BeFlyInSky;
    private int curChapterBossHpOfOne;
    private bool beAddBossNum;

    protected override void OnInit()
    {
        BeFlyInSky = false;
        beProvacation = false;
        // Nothing hurts it until SetBossFlyInSky says where it is.
        BeInvincible = true;
        curAttackI = 0;
        curHappyI = 0;
        curStartI = 0;
        myTFWidth = 5;
        if (AttackBackThrowAni) AttackBackThrowAni.SetActive(false);
        SetShowEscapeEffect(false);

        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                curChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
    }

    /// <summary>
    /// false: a chapter boss on the ground, which transforms and taunts first (buttons and the plane wait, it
    /// cannot be hurt until ProvocationBossFly releases them). true: a boss of a fly wave, flying its path at once.
    /// </summary>
    public void SetBossFlyInSky(bool inSky)
    {
        BeFlyInSky = inSky;
        myRigidbody.useGravity = !inSky;
        // Counted as a boss being fought until it is disabled (killed or escaped).
        if (!beAddBossNum)
        {
            beAddBossNum = true;
            Data.self.curAttackBossNum++;
        }
        if (inSky)
        {
            if (!Data.self.curSkyEnemyBionts.Contains(this))
            {
                Data.self.curSkyEnemyBionts.Add(this);
            }
            BeInvincible = false;
            HideArmAndLeg(false);
            SetState(StateEnum.SkyMove);
        }
        else
        {
            BeInvincible = true;
            if (FollowC.self)
            {
                FollowC.self.IsStandBy = true;
            }
            Data.self.beBtnDisable = true;
            if (!Data.self.isDirectStart)
            {
                GamePanel.self.SetShowBossStart(true);
            }
            HideArmAndLeg(true);
            SetState(StateEnum.Transform);
        }
        ShowBossHp();
    }

    protected override void OnDispose()
    {
        BeFlyInSky = false;
        if (beAddBossNum)
        {
            beAddBossNum = false;
            Data.self.curAttackBossNum--;
        }
        SetShowEscapeEffect(false);
        myTF.DOKill(false);
        Data.self.curSkyEnemyBionts.Remove(this);
    }

    /// <summary>
    /// Moves on from the states no behaviour drives, each when its clip ends.
    /// </summary>
    protected override void UpdateLogic()
    {
        if (!curAnimatorStateInfo.IsName(curStateType.ToString()))
        {
            return;
        }
        if (curStateType == StateEnum.Dead)
        {
            if (deadEvent)
            {
                deadEvent.UpdateAnima(curAnimatorStateInfo);
            }
            if (curAnimatorStateInfo.normalizedTime >= 1)
            {
                SetDead();
            }
            return;
        }
        if (curAnimatorStateInfo.normalizedTime < 1)
        {
            return;
        }
        switch (curStateType)
        {
            case StateEnum.LandGas:
                SetState(StateEnum.LandSky);
                break;
            case StateEnum.LandSky:
                // Up in the sky it waits for the plane (SkyIdleBossFly); the story dialog, or at once the fly
                // mode, sends the plane after it.
                BeFlyInSky = true;
                myRigidbody.useGravity = false;
                SetState(StateEnum.SkyIdle);
                if (!PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_FlySky))
                {
                    ChapterMgr.self.ShowFlyShootModel();
                }
                break;
            case StateEnum.Escape:
                SetEscapeOver();
                break;
            case StateEnum.AttackEnd:
                SetState(StateEnum.SkyMove);
                if (movePathControl)
                {
                    movePathControl.SetStop(false);
                }
                break;
        }
    }

    /// <summary>
    /// The boss has fled: the escape effect and camera go, the plane starts its flight (through the fly-move
    /// teaching when it shows) and the boss leaves until a fly wave brings it back.
    /// </summary>
    void SetEscapeOver()
    {
        SetShowEscapeEffect(false);
        if (bossEscapeCameraAni)
        {
            bossEscapeCameraAni.gameObject.SetActive(false);
        }
        if (!PanelTeach.OpenPanel(TeachEnum.Teach_FlyModelMove, null, Data.self.selectChapterI))
        {
            FollowC.self.ShowFlyComeInAni();
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
            if (!Data.self.isDirectStart)
            {
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
            }
        }
        gameObject.SetActive(false);
    }

    public void PathControl(StateEnum state, int index)
    {
        if (state == StateEnum.AttackStart)
        {
            curStartI = index;
        }
        else if (state == StateEnum.Happy)
        {
            curHappyI = index;
        }
        else if (state == StateEnum.Attack)
        {
            curAttackI = index;
        }
        SetState(state);
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Taunting makes the boss immune, just like being invincible.
        if (isDead || BeInvincible || attack <= 0 || curStateType == StateEnum.Provocation) return;
        UpdateHpNum(-attack);
        ShowBossHp();

        if (curHp <= 0)
        {
            isDead = true;
            SetState(StateEnum.Dead);
            if (deadEvent)
            {
                deadEvent.SetInit();
            }
            Data.self.beBtnDisable = true;
            if (BeFlyInSky && FollowC.self)
            {
                FollowC.self.SetCanShoot(false);
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
            }
        }
        else if (!BeFlyInSky && curStateType == StateEnum.Idle && curHp <= maxHp * landGasHpRate)
        {
            // The second taunt ends in the gas take-off (ProvocationBossFly).
            beProvacation = true;
            SetState(StateEnum.Provocation);
        }
    }

    /// <summary>
    /// The sky enemies still alive and untracked die with it.
    /// </summary>
    public override void SetDead()
    {
        gameObject.SetActive(false);
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            if (!Data.self.curSkyEnemyBionts[i].isDead && !Data.self.curSkyEnemyBionts[i].BeTrackered)
            {
                ObjectBase ob = Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
                if (ob)
                {
                    ob.SetDead();
                }
            }
        }
    }

    public override bool GetIsCanUpdate()
    {
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }

    void ShowBossHp()
    {
        if (!Data.self.isDirectStart && curChapterBossHpOfOne > 0)
        {
            GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_垃圾大王);
        }
    }

    /// <summary>
    /// 隐藏手脚(变身时显示)
    /// </summary>
    public void HideArmAndLeg(bool hide)
    {
        for (int i = 0; i < armAndLegs.Length; i++)
        {
            armAndLegs[i].SetActive(!hide);
        }
    }

    public void SetShowEscapeEffect(bool show)
    {
        if (escapeEffect)
        {
            escapeEffect.SetActive(show);
        }
    }
}
