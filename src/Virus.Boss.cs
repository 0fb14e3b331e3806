/*
 * Boss half of the partial Virus class. OnInit resets the boss to invincible, gravity-free and
 * turned 180 degrees, and shows its HP bar. SetBossFlyCome takes fly control from the player,
 * registers the boss as a sky enemy and, after a delay, enables control and enters FlyMoveIn.
 * PathControl and SetReceiveAttack choose states, SubSetAnim mirrors each state onto the child
 * Venom, and SetDead hides the boss and kills the remaining sky enemies.
 */
using UnityEngine;
using DG.Tweening;

public partial class Virus : ObjectBase
{

    public GameObject BossCamera;
    public Transform shootTargetPoint;

    public float HurtAniDelayTime;

    [System.NonSerialized]
    public int curChapterBossHpOfOne;

    [System.NonSerialized]
    public bool BeFlyInSky;
    /// <summary>
    /// Counts down in UpdateLogic while BeCanControl is set. A new Hurt reaction is allowed only at
    /// or below zero, and each reaction resets it to HurtAniDelayTime.
    /// </summary>
    float hurtDelayTime;
    /// <summary>
    /// False from OnInit until the SetBossFlyCome delay ends; while false, UpdateLogic skips the
    /// countdown.
    /// </summary>
    bool BeCanControl;

    Venom venom;
    protected override void OnInit()
    {
        BeFlyInSky = false;
        myRigidbody.useGravity = false;
        BeInvincible = true;

        // HP per bar segment comes from the first BossHpConfigues entry of the selected chapter.
        // The check below logs when curHp spans 98 or more segments; for example, 1000 HP at 10
        // per segment gives 100.
        curChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[0].BossHpOfOne;
        if (curHp / curChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }

        myTF.eulerAngles = new Vector3(0, 180, 0);
        myTF.localScale = new Vector3(1, 1, 1);

        BeCanControl = false;
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_病毒大魔王);
        }

        // SetVenom uses venom without a check, so it has to be found here.
        venom = GetComponentInChildren<Venom>();
        if (venom == null) Debug.Log("kong");


        myTFWidth = 5;


        curAttackI = 0;
        curHappyI = 0;
        curStartI = 0;



    }

    protected override void OnDispose()
    {
        BeFlyInSky = false;
        // Balances the counter increment and list entry from SetBossFlyCome, and stops the
        // transform's DOTween tweens without completing them.
        Data.self.curAttackBossNum--;
        myTF.DOKill(false);
        Data.self.curSkyEnemyBionts.Remove(this);
    }

    protected override void UpdateLogic()
    {
        if (!BeCanControl) return;

        hurtDelayTime -= Tool.deltaTime;


    }

    public void SetBossFlyCome()
    {



        BeCanControl = false;
        Data.self.beBtnDisable = true;
        BeFlyInSky = true;
        BeInvincible = false;
        myRigidbody.useGravity = false;


        movePathControl.SetStop(true);
        FollowC.self.SetFlyControl(false);


        if (!Data.self.isDirectStart)
        {
            GamePanel.self.SetFlyBossComeWarn();
        }

        Data.self.curAttackBossNum++;
        // Contains keeps the boss in the list only once if this runs again.
        if (!Data.self.curSkyEnemyBionts.Contains(this))
        {
            Data.self.curSkyEnemyBionts.Add(this);
        }


        // Control, the boss music and FlyMoveIn start only after the delay; until then UpdateLogic
        // does nothing.
        Tool.SetCoroutine(this, () =>
        {
            BeCanControl = true;
            SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_SkyBoss);
            SetState(StateEnum.FlyMoveIn);
        }, 2);
    }

    public void PathControl(StateEnum state, int index)
    {
        // During the fly-skill teaching, outside direct start, a requested AttackStart becomes
        // Happy, so index then picks the happy clip.
        if (!Data.self.isDirectStart && GamePanel.self.beTeachFlySkill && state == StateEnum.AttackStart)
        {
            state = StateEnum.Happy;
        }
        // index goes into the counter that matches the final state, and SetVenom later copies it
        // to the Venom.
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
        // Dead, invincible and provoking bosses ignore the hit entirely; every hit that lands
        // refreshes the HP bar.
        if (isDead || BeInvincible || curStateType == StateEnum.Provocation) return;
        UpdateHpNum(-attack);
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_病毒大魔王);
        }
        // The hurt animation starts only when the delay has run out and the boss is not attacking,
        // happy or already hurt. Damage is applied either way.
        if (hurtDelayTime <= 0 && curStateType != StateEnum.Attack && curStateType != StateEnum.AttackStart && curStateType != StateEnum.AttackEnd && curStateType != StateEnum.Happy && curStateType != StateEnum.Hurt)
        {
            hurtDelayTime = HurtAniDelayTime;
            SetState(StateEnum.Hurt);


            SoundEffectMgr.self.SetPlayEffectAC(HurtAudioClip);
        }

        // Checked after the hurt reaction, so Dead replaces a Hurt set by the same hit. The isDead
        // flag makes later hits return at the guard above, and DeadVirus calls SetDead when the
        // death clip ends.
        if (curHp <= 0)
        {
            isDead = true;
            SetState(StateEnum.Dead);
            Data.self.beBtnDisable = true;
            FollowC.self.SetCanShoot(false);
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
        }
    }

    /// <summary>
    /// Calls SetDead on each sky enemy that is neither dead nor BeTrackered. Entries already marked
    /// dead, such as the boss after SetReceiveAttack, are skipped.
    /// </summary>
    private void CheckAllEnemyDead()
    {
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
    public override void SetDead()
    {
        base.gameObject.SetActive(false);
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        CheckAllEnemyDead();
    }

    public override Vector3 GetDamagePosition(Vector3 damagePos)
    {
        // Clamps the hit height to the capsule's span, with one extra radius allowed above the
        // top. For example, center y 3, height 4 and radius 1 give 1 to 6. z is set half a radius
        // below the body center's z and x is shifted by 5.
        float minY = bodyCenterV3.y - thisCapsuleCollider.height / 2;
        float maxY = bodyCenterV3.y + thisCapsuleCollider.height / 2;
        if (damagePos.y > maxY + thisCapsuleCollider.radius)
        {
            damagePos.y = maxY + thisCapsuleCollider.radius;
        }
        else if (damagePos.y < minY)
        {
            damagePos.y = minY;
        }

        damagePos.z = bodyCenterV3.z - (thisCapsuleCollider.radius) / 2;
        damagePos.x += 5;
        return damagePos;
    }

    /// <summary>
    /// Returns true only in Attack while the animator plays the clip named Attack plus curAttackI,
    /// for example Attack2.
    /// </summary>
    public override bool GetIsCanUpdate()
    {
        return curStateType == StateEnum.Attack
            && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }

    protected override void SubSetAnim()
    {
        SetVenom();
    }

    void SetVenom()
    {
        // States without a case, such as AttackEnd or Provocation, send None to the Venom. Indices
        // are copied before the state is set.
        Venom.StateType _curState = Venom.StateType.None;
        switch (curStateType)
        {
            case StateEnum.SkyMove:
                _curState = Venom.StateType.SkyMove;
                break;
            case StateEnum.FlyMoveIn:
                _curState = Venom.StateType.FlyMoveIn;
                break;
            case StateEnum.Attack:
                venom.curAttackI = curAttackI;
                _curState = Venom.StateType.Attack;
                break;
            case StateEnum.Happy:
                venom.curHappyI = curHappyI;
                _curState = Venom.StateType.Happy;
                break;
            case StateEnum.AttackStart:
                venom.curStartI = curStartI;
                _curState = Venom.StateType.AttackStart;
                break;
            case StateEnum.Hurt:
                _curState = Venom.StateType.Hurt;
                break;
            case StateEnum.Dead:
                _curState = Venom.StateType.Dead;
                break;
        }
        venom.SetStateType(_curState);
    }
}
