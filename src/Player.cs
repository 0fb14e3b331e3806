/*
 * Runs the player-controlled tank or mech in a Unity scene. Each frame, Update reads keyboard
 * input, steps a state machine tied to the Animator, ticks the shield, stun and idle timers, and
 * picks the nearest enemy in front to aim the gun at. Most state changes go through SetState,
 * which checks whether the current state allows the move. SetAnimParam then does the entry work
 * and writes the state number to the animator; SetCheckAnimState polls the playing clip and moves
 * on when it ends. Damage comes in through SetReceiveAttack and leads to hurt, stun, death, the
 * relive panel and SetRevive. Car/robot models swap bodies through SetTransformRobot and
 * SetTransformCar, with Data.self, ChapterMgr.self, CameraMgr.self and the static Player.self as
 * shared state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KV;
using System;
using UIAnimation;
using DG.Tweening;
using LSDK;
using LitJson;

/// <summary>
/// Derives from Biont and overrides SetReceiveAttack. It also relies on inherited members such as
/// myTF, myAnimator, curHp, maxHp, isDead, bodyCenterV3, myTFWidth and shadowTF.
/// </summary>
public class Player : Biont
{
    /// <summary>
    /// Gun rotation helper used only in robot form. If it is not assigned, InitPlayerPhysicalInfo
    /// looks it up on GunTF's parents, and SetGunRotation skips its work while it is null.
    /// </summary>
    SetGunTFRotate GunTFRotate;  
    [CNName("浮空怪物使用力")]
    public float levitateFouce;
    [CNName("是否有技能动画")]
    public bool IsHaveSkillAnima = false;
    [CNName("是否是黄金机甲")]
    public bool isGoldJiJia = false;

    [VisibilityWithBool("IsHaveSkillAnima", true)]
    public Skill GoldSkillPre;
    [VisibilityWithBool("IsHaveSkillAnima", true)]
    public Skill GoldSkillEnd;    

    /// <summary>
    /// Seconds after a hard-hurt sound before another can play. SetAnimParam clears
    /// isCanPlayHurtAC, and a delayed callback sets it back after this many seconds.
    /// </summary>
    [CNName("受伤间隔")]
    public float hurtAcCD;

    [Header("玩家释放的技能")]
    public TSkill[] MySkill;

    [VisibilityWithBool("isGoldJiJia", true)]
    public Animator GunRAnimator;
    [VisibilityWithBool("isGoldJiJia", true)]
    public Animator GunLAnimator;
    [VisibilityWithBool("isGoldJiJia", true)]
    public Transform EffectAnima;
    [VisibilityWithBool("isGoldJiJia", true)]
    public Transform ShouBiCircle;
    [VisibilityWithBool("isGoldJiJia", true)]
    public Transform ZhuaiZiEffectTF;
    [Serializable]
    public class TSkill
    {
        public Transform SkillTF;
        /// <summary>
        /// Seconds SetControlSkill waits, with control locked, before the skill starts; 0 starts it
        /// on the next run of the delayed callback.
        /// </summary>
        public float delay = 0;
    }
    [CNName("死亡特效")]
    public GameObject DeadEffect;
    [CNName("走路速度(按下攻击键)")]
    public float WalkSpeed;
    [CNName("奔跑速度(单个左右键)")]
    public float RunSpeed;
    [CNName("当前控制的物体")]
    public Transform MyTFBody;
    [System.NonSerialized]
    public Vector3 lastPositonV3= Vector3.zero;
    [System.NonSerialized]
    public Vector3 curMoveV3 = Vector3.zero;
    /// <summary>
    /// Seconds without forward z progress, counted in CurStayTm, before GamePanel shows its
    /// go-right prompt.
    /// </summary>
    public float MaxStayTm;
    public Transform SpawnParentTF;
    public Transform shieldBuffEffectTF;
    [System.NonSerialized]
    public float curShieldBuffTime = 0;
    [System.NonSerialized]
    public float curShieldDamageDef = 0;
    [CNName("眩晕特效")]
    public Transform stunEffectTF;
    public Transform HardHurtEffectTF;
    [System.NonSerialized]
    public float curStunTime = 0;
    [System.NonSerialized]
    public float bodyRadius = 0;
    [CNName("普通攻击挂载脚本组件")]
    public Transform NormalAttackTF;
    [CNName("复活特效")]
    public Transform ReviveEffectTF;

    [Header("受伤变红物体")]
    public Transform[] redBody;
    [CNName("当前玩家龙神机甲形态")]
    public UiRole.LongShenState curDragonGodState;
    [CNName("发射弹幕的武器_一只手")]
    public Transform GunTF;
    [CNName("发射弹幕的武器_另一只手")]
    public Transform Gun2TF;
    /// <summary>
    /// Gate for the hard-hurt sound. It is false during the hurtAcCD cooldown after a sound plays.
    /// </summary>
    private bool isCanPlayHurtAC;
    private bool isInNightScene = false;
    [CNName("夜晚使用的开枪时地面的灯光")]
    public GameObject nightLight;
    [CNName("枪口火光")]
    public GameObject gunFireEffect;
    [CNName("UI显示血量高度修正")]
    public float BiontHpAddHeigh = 0f;
    /// <summary>
    /// Pooled health-bar object spawned in Start. It stays null in direct-start runs, which is why
    /// every use checks for null.
    /// </summary>
    GameObject MyHPTF;

    [Header("复活音效")]
    public AudioClip[] reviveAC;

    [Header("死亡音效")]
    public AudioClip[] DeadAudio;

    [Header("受伤音效")]
    public AudioClip[] HardHurtAudio;

    [CNName("变身音效")]
    public AudioClip BeChangeAudio;

    [CNName("行走音效")]
    public AudioClip moveAC;

    /// <summary>
    /// Fraction of maxHp used as starting hp when the saved hp is zero or below. For example, maxHp
    /// 560 × 0.5 gives 280.
    /// </summary>
    [Range(0, 1)]
    public float temporaryHpMutiple;

    public float CurStayTm = 0f;
    public float curMoveSpeed;

    /// <summary>
    /// Each value is written as an int to the animator's StateI parameter in SetAnimParam, so
    /// member order is the numbering the Animator Controller's transitions rely on. Inserting or
    /// reordering members shifts every later number. Idle is an alias of Move (both 0), so code
    /// cannot tell them apart.
    /// </summary>
    public enum StateEnum
    {
        Move,
        Idle = Move,
        Dead,
        Attack,
        SpecialHurt,
        HardHurt,
        Skill,
        Up,
        Revive,
        Stun,
        Win,
        SpecialAttack,
        ShowTankCome,
        SkillPre,
        SkillEnd,        
        PaQi,
        ShouBiCircle,
        Transform,
        SpecialPose,
        TransformCar,
        UIPose,
		RushReady,
		Rushing,
		RushEnd,
		FlyAway
    }
    /// <summary>
    /// Static reference written in InitPlayerPhysicalInfo during Awake. If several Player objects
    /// exist, the one whose Awake ran last is the one stored.
    /// </summary>
    public static Player self;
    public StateEnum curStateType;
    [System.NonSerialized]
    public bool isKeyBoardControl = false;
    [System.NonSerialized]
    public bool isRun = false;
    [System.NonSerialized]
    public bool isMoveRight = false;
    [System.NonSerialized]
    public Vector3 FirePoint;
    [System.NonSerialized]
    public bool isInSkill = false;
    public Vector3 DialogueDis;
    public bool isLookRight;
    [CNName("是否拥有特殊攻击")]
    public bool IsHaveSpecialAttack = false;
    [VisibilityWithBool("IsHaveSpecialAttack", true)]
    public SpecialAttack MySpecialAttack;
    /// <summary>
    /// Cached animator parameter name used by SetAnimParam on every state change.
    /// </summary>
    static string stateI_Str = "StateI";

    [Serializable]
    public class SpecialAttack
    {
        public Transform SpecialAttackTF;
        [Range(0, 1)]
        public float SpecialAttackAnima = 0;
        /// <summary>
        /// Maps the clip's normalized time to animator speed while SpecialAttack plays. Entering
        /// the state resets speed to 1.
        /// </summary>
        public AnimationCurve curve;
    }
    /// <summary>
    /// When true, movement, automatic attack and skills are refused. It is set by the come-in,
    /// stun, transforms, fly-away, skill delays and win, and cleared when each of those ends.
    /// </summary>
    bool isDisControl = false;
    /// <summary>
    /// Collider centre scaled by the x scale. Update adds it to the position each frame to get
    /// bodyCenterV3.
    /// </summary>
    private Vector3 capsuleColliderCenterV3;

    [System.NonSerialized]
    public bool isMove = false;
    private bool isAttackFire = false;
    [System.NonSerialized]
    public bool isAttack = false;
    public bool isShowTank = false;
    private bool isShowGameStart = false;
    public bool isCanShowDialogue = false;
    private bool isShowDialogueOver = false;

    [System.NonSerialized]
    public int curAttack;
    [System.NonSerialized]
    public int curSkillI = 0;
    [System.NonSerialized]
    public int curAngry = 0;
    [System.NonSerialized]
    public int curLevel;
    /// <summary>
    /// AttackI animator value used when attacking while standing still; moving attacks use 1 or 2
    /// instead.
    /// </summary>
    [System.NonSerialized]
    public int curAttackI = 0;
    [System.NonSerialized]
    public int curCombo = 0;
    [CNName("当前坦克是第几号坦克")]
    public int id;

    [System.NonSerialized]
    public Rigidbody thisRigidbody;
    /// <summary>
    /// Gun2TF's local rotation captured in InitPlayerPhysicalInfo. SetGunRotation() restores it
    /// whenever GunTFRotate does not report rotating.
    /// </summary>
    private Quaternion initGun2Quate;
    public bool IsShiYong = false;
    bool beChangeRoleInGameRun = false;
    [System.NonSerialized]
    public CarBear carBear;
    [CNName("冲刺特效")]
    public GameObject rushEffect;
    bool isGuideMove = false;
    /// <summary>
    /// Copied from SetState's isNeedAni. Only the RushEnd entry reads it, to pick the RushEndI
    /// blend value.
    /// </summary>
    bool isNeedSpecialAni = false;
    [System.NonSerialized]
    public bool beMoveIng = false;
    [CNName("离玩家最近目标")]
    public Biont autoAttackBiont;
    [CNName("当前攻击目标")]
    public Biont AutoAttackEnemy;
    Biont minDistanceEnemyBiont;
    Biont minDistanceCanAttackEnemy;
    Biont minDistanceSkyBiont;

    float checkAttackDistance = 0;
    Vector3 AutoAttackV3;
    public Transform shootPoint;
    public float rotateSpeed = 10;
    public float flyAwaySpeed = 20;
    public float skillHigh;
    Vector3 skillGoalPosV3;
    Vector3 skillGoalRotateV3;
    public GameObject CoinEffectObj;    
    private float debuffTm = 0;
    bool isSetFrozen = false;
    float PlayerPosY = 0;

    public bool BePlayerTransform = false;

    [VisibilityWithBool("BePlayerTransform", true)]
    public int MaxTransformCD;
    [VisibilityWithBool("BePlayerTransform", true)]
    public bool BeTransformRobot = false;
    [VisibilityWithBool("BePlayerTransform", true)]
    public Vector3 initScale_Car;
    [VisibilityWithBool("BePlayerTransform", true)]
    public Vector3 initScale_Robot;
    [VisibilityWithBool("BePlayerTransform", true)]
    public CarTransformRobotAni TransformRobotAni;
    public int MaxSpecialPoseDelayTM;
    [Header("变形机甲非机甲部分")]
    public GameObject[] aniCarTFs;
    [Header("变形机甲机甲部分")]
    public GameObject[] aniRobotTFs;
    [Header("变形机甲技能部分")]
    public SkillData[] skillPreData;
    [System.NonSerialized]
    public bool BeTransformRobotAni = false;
    [System.NonSerialized]
    public bool BeTransformCarAni = false;
    /// <summary>
    /// Increased by one on every SetAddAnger call. In car form, CheckTransform starts the robot
    /// transform once it reaches MaxTransformCD.
    /// </summary>
    [System.NonSerialized]
    public int curTransformCD = 0;
    /// <summary>
    /// Seconds the robot form has stood still in Move. Every successful SetState resets it to 0, so
    /// any state change restarts the count.
    /// </summary>
    private float curSpecialPoseDelayTM = 0;
    public GameObject bianShenCamera;

    [System.Serializable]
    public class SkillData
    {
        public float aniTM = 0;
        public AnimaPointEffect aniObjEffect;
        public MoveEvent moveEvent;
    }

    [System.NonSerialized]
    public DG.Tweening.Tween moveTween = null;
    [System.NonSerialized]
    public Action readyComplete = null;
    [System.NonSerialized]
    public Quaternion lookQua;
    [System.NonSerialized]
    public bool isOnPlane = false;
    [System.NonSerialized]
    public ElevatorMove elevatorMove;
    float awaySpeed;
    /// <summary>
    /// Local z where MyTFBody starts the come-in. The come-in moves it forward until local z
    /// reaches 0, so a value at or above 0 ends the come-in on its first check.
    /// </summary>
    public float comePosZ;
    #region 技能新增

    /// <summary>
    /// 冲刺技能准备音效
    /// </summary>
    public AudioClip rushReadyAC;

    /// <summary>
    /// 冲刺技能音效
    /// </summary>
    public AudioClip rushingAC;

    /// <summary>
    /// 冲刺技能结束音效
    /// </summary>
    public AudioClip rushEndAC;

    #endregion 

    [Range(0, 1)]
    public float HpWarningNum = 0.2f;
    #region 内存优化
    /// <summary>
    /// Countdown before a trial of the last player slot automatically transforms to robot; Start
    /// resets it to 0.8 s.
    /// </summary>
    float tryRobotTM = .8f;
    /// <summary>
    /// Cleared and refilled on every checkAttackSkyEnemy call instead of being allocated anew each
    /// frame.
    /// </summary>
    List<Biont> enemyList = new List<Biont>();
    List<Biont> allEnemys = new List<Biont>();
    private static Action outGameAction;
    private static Action outGameAction01;
    #endregion

    /// <summary>
    /// 当前玩家是否受控制
    /// </summary>
    public bool IsDisControl
    {
        set { isDisControl = value; }
        get { return isDisControl; }
    }
    void Awake()
    {
        // Runs before any Start in the scene, so Player.self, myTF, the rigidbody, the animator
        // and the body sizes exist before other scripts' Start methods use them.
        InitPlayerPhysicalInfo();
    }
    void Start()
    {
        // The health bar is pooled only outside direct-start runs. With it missing, every MyHPTF
        // use below is skipped.
        if (!Data.self.isDirectStart)
        {
            //血条设置
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, null, true);
        }
        isShowGameStart = false;
        isCanShowDialogue = false;
        tryRobotTM = .8f;
        isSetFrozen = false;
        isOnPlane = false;
        isCanPlayHurtAC = true;

        isInNightScene = ChapterMgr.self.GetChapterIsNight(Data.self.selectChapterI);

        // SetInit first puts the player in Move with fresh stats. SetShowTank may then replace
        // Move with ShowTankCome or PaQi, and SetEnemyTarget runs after the player is ready.
        SetInit();
        SetShowTank(!IsShiYong);
        Data.self.SetEnemyTarget();
    }
    private void OnEnable()
    {
        // Clearing both transform flags here unlocks SetState, which refuses every change while
        // either flag is true.
        BeTransformCarAni = false;
        BeTransformRobotAni = false;
        // On the very first enable MyHPTF is still null because Start has not run, so this only
        // reattaches a bar that OnDisable hid earlier.
        if (MyHPTF != null && !MyHPTF.activeSelf)
        {
            MyHPTF.SetActive(true);
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh,maxHp, HpWarningNum);
        }
    }
    private void OnDisable()
    {
        if (MyHPTF != null)
        {
            MyHPTF.SetActive(false);
        }
    }
    void InitPlayerPhysicalInfo()
    {
        // Awake is the only place in this class that sets the static reference.
        self = this;
        myTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        myAnimator = GetComponentInChildren<Animator>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        carBear = GetComponentInChildren<CarBear>();

        // Car-form transformable models begin at the car scale. SetTransformRobot and
        // SetTransformCar later tween between initScale_Car and initScale_Robot.
        if (BePlayerTransform && !BeTransformRobot)
        {
            MyTFBody.localScale = initScale_Car;
        }
        // A CapsuleCollider direction of 1 is the Y axis (0 is X, 2 is Z). Upright, radius 0.5 and
        // height 2 at scale 1 give bodyRadius 0.5, height 2, width 1. Lying along another axis,
        // the same capsule gives bodyRadius 1, height 1, width 1. MyTFHeigh is not multiplied by
        // scale in either branch.
        if (thisCapsuleCollider.direction == 1)
        {
            bodyRadius = thisCapsuleCollider.radius * myTF.localScale.z;
            MyTFHeigh = thisCapsuleCollider.height;
            myTFWidth = bodyRadius * 2;
        }
        else
        {
            bodyRadius = thisCapsuleCollider.height * myTF.localScale.z * 0.5f;
            MyTFHeigh = thisCapsuleCollider.radius * 2;
            myTFWidth = bodyRadius;
        }
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        if (Gun2TF != null)
        {
            initGun2Quate = Gun2TF.localRotation;
        }
        isLookRight = true;

        if (TransformRobotAni != null)
        {
            TransformRobotAni.gameObject.SetActive(false);
        }
        // Requires GunTF to be assigned, because the lookup runs through GunTF's parents.
        if (GunTFRotate == null)
        {
            GunTFRotate = GunTF.GetComponentInParent<SetGunTFRotate>();
        }
        beChangeRoleInGameRun = false;
    }

    /// <summary>
    /// 设置车变换为机甲
    /// </summary>
    public void SetChangeRoleInGameRun()
    {
        beChangeRoleInGameRun = true;
    }

    /// <summary>
    /// Normal play that did not switch role mid-run shows the drive-in for car forms. Trials and
    /// mid-run switches show the drive-in only for id 3 and play PaQi otherwise. Robot forms skip
    /// both and stay in the Move state SetInit set.
    /// </summary>
    void SetShowTank(bool isKaiChe) {
        if (isKaiChe && !beChangeRoleInGameRun)
        {            
            if (!BeTransformRobot) {
                SetShowTankCome();
            }
        }
        else {
            if (!BeTransformRobot) {
                if (id == 3) {
                    SetShowTankCome();
                }
                else {
                    SetState(StateEnum.PaQi);
                }
            }            
        }
    }
    /// <summary>
    /// Shared by Start and SetRevive. It resets control and death flags, returns to Move (the only
    /// state Dead allows), reloads stats, reattaches the health bar and hides the attack effects.
    /// </summary>
    void SetInit()
    {
        IsDisControl = false;
        isDead = false;
        SetState(StateEnum.Move);
        lastPositonV3 = myTF.position;
        SetInitAttribute();
        CurStayTm = 0;

        if (MyHPTF != null)
        {
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
        GunTF.gameObject.SetActive(true);
        if (carBear != null) {
            carBear.gameObject.SetActive(true);
        }
        if (IsHaveSpecialAttack)
        {
            MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
        }
        if (EffectAnima != null) {
            EffectAnima.gameObject.SetActive(false);
        }
        if (ZhuaiZiEffectTF != null) {
            ZhuaiZiEffectTF.gameObject.SetActive(false);
        }
        if (ShouBiCircle != null) {
            ShouBiCircle.gameObject.SetActive(false);
        }
    }
    public void SetHpInit()
    {
        if (MyHPTF != null)
        {
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
    }
    void SetInitAttribute()
    {
        // maxHp is BaseHp + HpAddWithLevel × level, with each part truncated to int. For example,
        // base 500, +20 per level at level 3 gives 560. Damage follows the same pattern with
        // BaseDamage and DamageAddWithLevel.
        curLevel = GameDataSave.GetLevel(RoleType.T_Tank, id); 
        maxHp = ((int)Data.self.PlayerPropertys[id].BaseHp +
                 (int)Data.self.PlayerPropertys[id].HpAddWithLevel * curLevel);
        // Trial roles always start at full hp. Otherwise the saved hp for this id carries over,
        // and a saved value of 0 or less falls back to maxHp × temporaryHpMutiple.
        if (IsShiYong)
        {
            curHp = maxHp;
        }
        else
        {
            curHp = (int)Data.self._savePlayers[id].Hp;
            curHp = curHp > 0 ? curHp : (int)(maxHp * temporaryHpMutiple);            
        }
        
        curAttack = (int)Data.self.PlayerPropertys[id].BaseDamage +
                    (int)Data.self.PlayerPropertys[id].DamageAddWithLevel * curLevel;
    }
    /// <summary>
    /// Central state switch. After the global locks, the switch on the current state decides
    /// whether the requested state is allowed; some cases also do exit cleanup. SetAnimParam then
    /// runs the new state's entry work. Current states without a case, such as Move, Stun and Up,
    /// accept any target.
    /// </summary>
    public void SetState(StateEnum stateEnum, bool isNeedAni = false)
    {
        WDebug.WLog("切换状态_" + stateEnum);        
        // Once the game is won only Win is accepted, and nothing changes while a car/robot
        // transform animation runs. Such calls are dropped, not queued.
        if ((Data.self.isGameWin && stateEnum != StateEnum.Win) || (BeTransformRobotAni || BeTransformCarAni))
        {
            WDebug.WLog("状态锁定无法切换状态_return");
            return;
        }
        isNeedSpecialAni = isNeedAni;
        switch (curStateType)
        {
            // Skill can only end into Move or SkillEnd, and SkillPre only into Skill or Move, so
            // the skill sequence SkillPre → Skill → SkillEnd → Move cannot be interrupted by hurts
            // or attacks.
            case StateEnum.Skill:
                if (stateEnum != StateEnum.Move && stateEnum != StateEnum.SkillEnd)
                {
                    return;
                }
                break;
            case StateEnum.SkillPre:
                if (stateEnum != StateEnum.Skill && stateEnum != StateEnum.Move)
                {
                    return;
                }
                break;
            case StateEnum.SkillEnd:
                if (stateEnum != StateEnum.Move)
                {
                    return;
                }
                break;
            case StateEnum.SpecialHurt:
                // A special hurt cannot be re-entered or turned into an attack, but any other
                // state, including Move, Stun and Dead, is accepted.
                if (stateEnum == StateEnum.Attack || stateEnum == StateEnum.SpecialHurt)
                {
                    return;
                }
                break;
            case StateEnum.Dead:
                if (stateEnum != StateEnum.Move)
                {
                    return;
                }
                break;
            case StateEnum.Revive:
                if (stateEnum != StateEnum.Move)
                {
                    return;
                }
                break;
            case StateEnum.Win:
                if (stateEnum != StateEnum.Move)
                {
                    return;
                }
                break;
            case StateEnum.SpecialAttack:
                // Transformable players leaving SpecialAttack for Move while attack is still held
                // go straight back into Attack. curStateType is forced to Move first so that
                // SetAnimParam treats Attack as a new entry and does its gun and effect start-up.
                if (BePlayerTransform && stateEnum == StateEnum.Move && isAttack) {
                    curStateType = StateEnum.Move;
                    SetState(StateEnum.Attack);
                    return;
                }
                if (stateEnum == StateEnum.Skill || stateEnum == StateEnum.SkillPre)
                { 
                    // During the tank skill tutorial step the skill is allowed to interrupt, and
                    // the attack visuals are shut down first. Outside that step the request is
                    // refused.
                    if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill)
                    {
                        NormalAttackTF.gameObject.SetActive(false);
                        SetGunLight(false);
                        if (GunRAnimator != null) {
                            GunRAnimator.Play("Idle");
                        }
                        if (GunLAnimator != null)
                        {
                            GunLAnimator.Play("Idle");
                        }
                        if(EffectAnima != null) {
                            EffectAnima.gameObject.SetActive(false);
                        }
                        if (ZhuaiZiEffectTF != null) {
                            ZhuaiZiEffectTF.gameObject.SetActive(false);
                        }
                        if (ShouBiCircle != null) {
                            ShouBiCircle.gameObject.SetActive(false);
                        }
                    }
                    else {
                        return;
                    }
                }
                else if (stateEnum != StateEnum.Dead && stateEnum != StateEnum.Move) 
                {                    
                    return;
                }
                break;
            case StateEnum.HardHurt:
                // HardHurt allows skills only during the tutorial step and refuses Attack.
                // Otherwise it accepts only Dead, Move and the two transform states.
                if (stateEnum == StateEnum.Skill || stateEnum == StateEnum.SkillPre)
                {
                    if (!PanelTeach.bePanelActive() || PanelTeach.self.teachEnum != TeachEnum.Teach_Tank1_Skill)
                    {
                        return;
                    }
                }
                else if (stateEnum == StateEnum.Attack)
                {
                    return;
                }
                else if (stateEnum != StateEnum.Dead && stateEnum != StateEnum.Move && stateEnum != StateEnum.Transform && stateEnum != StateEnum.TransformCar)
                {
                    return;
                }
                break;
            case StateEnum.Attack:
                // Leaving Attack for any state switches off the normal attack object, the gun
                // animators and the attack effects.
                NormalAttackTF.gameObject.SetActive(false);
                SetGunLight(false);
                if (GunRAnimator != null)
                {
                    GunRAnimator.Play("Idle");
                }
                if (GunLAnimator != null)
                {
                    GunLAnimator.Play("Idle");
                }
                if (EffectAnima != null)
                {
                    EffectAnima.gameObject.SetActive(false);
                }
                if (ZhuaiZiEffectTF != null)
                {
                    ZhuaiZiEffectTF.gameObject.SetActive(false);
                }
                if (ShouBiCircle != null)
                {
                    ShouBiCircle.gameObject.SetActive(false);
                }
                break;
            case StateEnum.FlyAway:
                if (stateEnum != StateEnum.Move) {
                    return;
                }
                break;
            case StateEnum.Rushing:
                // Leaving Rushing stops the looping rush sound that the Rushing entry started.
                SoundEffectMgr.self.SetPlayloopAC(false);
                break;
        }

        SetAnimParam(stateEnum);
        // Reached only after a successful change, so any accepted transition restarts the robot's
        // idle-pose timer.
        curSpecialPoseDelayTM = 0;
    }

    /// <summary>
    /// Entry work for the new state. The last two lines always write StateI and curStateType, even
    /// for states with no case here. SetCheckAnimState also calls it directly to drop out of
    /// Attack, bypassing SetState's checks.
    /// </summary>
    void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.Attack:
                // The Attack entry runs only when coming from another state. AttackI is 2 when
                // moving right, 1 when moving left and curAttackI when standing still.
                if (curStateType != StateEnum.Attack)                    
                {
                    if (isMove) {
                        if (isMoveRight) {
                            myAnimator.SetInteger("AttackI", 2);
                        }
                        else {
                            myAnimator.SetInteger("AttackI", 1);
                        }
                    }
                    else {
                        myAnimator.SetInteger("AttackI", curAttackI);
                    }

                    if (GunRAnimator != null)
                    {
                        GunRAnimator.Play("Attack");
                    }
                    if (GunLAnimator != null)
                    {
                        GunLAnimator.Play("Attack");
                    }
                    if (EffectAnima != null)
                    {
                        EffectAnima.gameObject.SetActive(true);
                    }
                    if (ZhuaiZiEffectTF != null) {
                        ZhuaiZiEffectTF.gameObject.SetActive(true);
                    }
                    if (ShouBiCircle != null) {
                        ShouBiCircle.gameObject.SetActive(true);
                    }
                }
                break;
            case StateEnum.Skill:
                // Robot forms use skill 0 against a SmashBoss in attack mode and skill 1
                // otherwise. Non-robot id 4 uses skill 1 in that same SmashBoss case, and everyone
                // else uses skill 0.
                myAnimator.SetInteger("SkillI", curSkillI);
                if (BeTransformRobot)
                {
                    if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.SmashBoss)
                    {
                        MySkill[0].SkillTF.gameObject.SetActive(true);
                    }
                    else
                    {
                        MySkill[1].SkillTF.gameObject.SetActive(true);
                    }
                    if (shadowTF != null)
                    {
                        shadowTF.gameObject.SetActive(true);
                    }
                }
                else if (id == 4 && Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.SmashBoss)
                {
                    MySkill[1].SkillTF.gameObject.SetActive(true);
                }
                else
                {
                    MySkill[0].SkillTF.gameObject.SetActive(true);
                }
                break;
            case StateEnum.SkillPre:
                // The health bar is hidden by zero scale rather than deactivation. The SkillEnd
                // check in SetCheckAnimState restores it to scale one.
                if (MyHPTF != null) {
                    MyHPTF.transform.localScale = Vector3.zero;
                }
                if (!BeTransformRobot)
                {
                    if (GoldSkillPre != null)
                    {
                        GoldSkillPre.gameObject.SetActive(true);
                    }                    
                    SetShowSkillMove(true);
                }
                else
                {
                    if (id == 4)
                    {
                        if (GoldSkillPre != null)
                        {
                            GoldSkillPre.gameObject.SetActive(true);
                        }
                        SetShowSkillMove(true);
                    }
                    else
                    {
                        // Robot forms other than id 4 disable the UI buttons and tell the camera
                        // follower that a skill is running. SkillEnd turns the buttons back on.
                        Data.self.beBtnDisable = true;
                        if (FollowC.self)
                        {
                            FollowC.self.SetPlayerInSkill(true);
                        }
                        if (shadowTF != null)
                        {
                            shadowTF.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case StateEnum.SkillEnd:
                if (GoldSkillEnd != null)
                {
                    GoldSkillEnd.gameObject.SetActive(true);
                }
                Data.self.beBtnDisable = false;
                break;
            case StateEnum.Stun:
                // debuffTm must already hold the stun length, which SetDebuff writes just before
                // calling SetState(Stun).
                curStunTime = debuffTm;
                IsDisControl = true;
                if (carBear != null) {
                    carBear.SetStateType(CarBear.StateType.Stun);
                }
                stunEffectTF.gameObject.SetActive(true);
                break;
            case StateEnum.SpecialAttack:
                isAttackFire = true;
                curAngry = 0;
                myAnimator.speed = 1;
                break;
            case StateEnum.PaQi:
                if (id == 3) {
                    SoundEffectMgr.self.SetPlayEffectAC(BeChangeAudio);
                }
                break;
            case StateEnum.HardHurt:
                // The hurt state is always entered, but the sound and the carBear reaction only
                // happen when the cooldown gate is open. The gate closes for hurtAcCD seconds
                // after each sound.
                if (isCanPlayHurtAC)
                {
                    if (carBear != null) {
                        carBear.SetStateType(CarBear.StateType.Hurt);
                    }
                    SoundEffectMgr.self.SetPlayEffectAC(HardHurtAudio[UnityEngine.Random.Range(0, HardHurtAudio.Length)]);
                    isCanPlayHurtAC = false;
                    Tool.SetCoroutine(this, delegate ()
                    {
                        isCanPlayHurtAC = true;
                    }, hurtAcCD);
                }
                break;
            case StateEnum.Transform:
                // These flags lock SetState until they are cleared; OnEnable is the place in this
                // class that clears them.
                BeTransformRobotAni = true;
                break;
            case StateEnum.TransformCar:
                BeTransformCarAni = true;
                break;
            case StateEnum.RushReady:
                if (rushReadyAC != null)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(rushReadyAC);
                }
                if (shadowTF != null)
                {
                    shadowTF.gameObject.SetActive(false);
                }
                break;
            case StateEnum.Rushing:
                if (rushingAC != null)
                {
                    SoundEffectMgr.self.SetPlayloopAC(rushingAC);
                }
                if (rushEffect != null) {
                    rushEffect.SetActive(true);
                }
                break;
            case StateEnum.RushEnd:

                if (rushEndAC != null)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(rushEndAC);
                }
                if (shadowTF != null)
                {
                    shadowTF.gameObject.SetActive(true);
                }
                if (rushEffect != null) {
                    rushEffect.SetActive(false);
                }
                // The RushEndI blend float follows the isNeedAni argument passed to SetState: 1
                // when requested, 0 otherwise.
                if (isNeedSpecialAni)
                {
                    myAnimator.SetFloat("RushEndI", 1);
                }
                else
                {
                    myAnimator.SetFloat("RushEndI", 0);
                }
                break;
            case StateEnum.Win:
                if (carBear != null) {
                    carBear.SetStateType(CarBear.StateType.Win);
                }
                break;
            case StateEnum.ShowTankCome:
                if (carBear != null) {
                    carBear.SetStateType(CarBear.StateType.Pose);
                }
                break;
            case StateEnum.FlyAway:
                IsDisControl = true;
                break;
        }
        myAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateType = stateEnum;
    }
    /// <summary>
    /// Called every frame from Update. It reads layer 0's current clip, and most cases wait for
    /// normalizedTime ≥ 1 (one full play) before moving on, usually back to Move. Clip names must
    /// match the Animator states checked by IsName, or the player stays in the state.
    /// </summary>
    void SetCheckAnimState()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateType)
        {
            case StateEnum.Move:
                // Holding attack in Move starts Attack unless control is locked, a skill is
                // running or a transform is playing.
                if (isAttack && !IsDisControl && !Data.self.IsPlayerInSkill && !BeTransformRobotAni && !BeTransformCarAni)
                {
                    SetState(StateEnum.Attack);
                }
                // The entrance dialogue is shown once: isShowDialogueOver stays true afterwards.
                if (isCanShowDialogue && !isShowDialogueOver)
                {
                    ChapterMgr.self.ShowDialogue(RoleType.T_Tank, bodyCenterV3 + DialogueDis);
                    isCanShowDialogue = false;
                    isShowDialogueOver = true;
                }
                // Because the dialogue step clears isCanShowDialogue, this game-start block only
                // runs after isCanShowDialogue is set true again once the dialogue is over. It
                // then runs once, guarded by isShowGameStart.
                if (!isShowGameStart && isCanShowDialogue && isShowDialogueOver)
                {
                    WDebug.WLog("当前熊大熊二出场对话结束");
                    if (!CameraMgr.self.isSceneStart)
                    {
                        SetTeach();                        
                    } else {
                        CameraMgr.self.gamePanel.SetActive(true);
                    }
                    ChapterMgr.self.GameStart = true;
                    isShowGameStart = true;
                    IsDisControl = false;
                    Data.self.beBtnDisable = false;

                    if (BePlayerTransform && !BeTransformRobot)
                    {
                        SetTransformRobot(true);
                    }
                }
                break;
            case StateEnum.SkillPre:
                if (curAnimatorStateInfo.IsName("SkillPre"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        if (!BeTransformRobot) {
                            SetState(StateEnum.Skill);
                        }
                    }
                }
                break;
            case StateEnum.Skill:
                if (curAnimatorStateInfo.IsName("Skill"))
                {
                    // With a special attack, the skill ends when isInSkill drops to false rather
                    // than when the clip finishes. Without one, the clip's first full play ends
                    // it.
                    if (IsHaveSpecialAttack)
                    {
                        if (!isInSkill)
                        {
                            SetState(StateEnum.SkillEnd);
                            if (!BeTransformRobot)
                            {
                                SetShowSkillMove(false);
                            }
                            else {
                                if (id == 4) {
                                    SetShowSkillMove(false);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (curAnimatorStateInfo.normalizedTime >= 1)
                        {
                            SetState(StateEnum.Move);
                        }
                    }
                }
                break;
            case StateEnum.SkillEnd:
                if (curAnimatorStateInfo.IsName("SkillEnd"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        if (MyHPTF != null)
                        {
                            MyHPTF.transform.localScale = Vector3.one;
                        }
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Attack:
                // Robot forms play separate idle and moving attack clips, so any of those names
                // counts as being in Attack.
                if (curAnimatorStateInfo.IsName("Attack") || (BeTransformRobot && (curAnimatorStateInfo.IsName("MoveAttackBack") || 
                    curAnimatorStateInfo.IsName("IdleAttack") || curAnimatorStateInfo.IsName("MoveAttackForward"))))
                {
                    if (!NormalAttackTF.gameObject.activeSelf)
                    {
                        NormalAttackTF.gameObject.SetActive(true);
                    }

                    if (isAttack)
                    {
                        getAttackI();
                        // If control is lost or a skill starts mid-attack, the animator is sent to
                        // Move directly and the attack visuals are shut down by hand, since
                        // SetState's Attack exit is skipped.
                        if (IsDisControl || Data.self.IsPlayerInSkill) {
                            if(curStateType != StateEnum.Move) {
                                SetAnimParam(StateEnum.Move);
                                if (GunRAnimator != null)
                                {
                                    GunRAnimator.Play("Idle");
                                }
                                if (GunLAnimator != null)
                                {
                                    GunLAnimator.Play("Idle");
                                }
                                if (EffectAnima != null)
                                {
                                    EffectAnima.gameObject.SetActive(false);
                                }
                                if (ZhuaiZiEffectTF != null) {
                                    ZhuaiZiEffectTF.gameObject.SetActive(false);
                                }
                                if (ShouBiCircle != null) {
                                    ShouBiCircle.gameObject.SetActive(false);
                                }
                                SetGunRotation(Vector3.forward, false);
                                NormalAttackTF.gameObject.SetActive(false);
                                SetGunLight(false);
                            }                            
                        }  
                    }
                    else
                    {
                        // After attack is released, the current attack clip is allowed to finish
                        // before returning to Move and putting the gun back to forward.
                        if (curAnimatorStateInfo.normalizedTime >= 1)
                        {
                            SetState(StateEnum.Move);
                            if (GunRAnimator != null)
                            {
                                GunRAnimator.Play("Idle");
                            }
                            if (GunLAnimator != null)
                            {
                                GunLAnimator.Play("Idle");
                            }
                            if (EffectAnima != null)
                            {
                                EffectAnima.gameObject.SetActive(false);
                            }
                            if (ZhuaiZiEffectTF != null) {
                                ZhuaiZiEffectTF.gameObject.SetActive(false);
                            }
                            if (ShouBiCircle != null) {
                                ShouBiCircle.gameObject.SetActive(false);
                            }
                            SetGunRotation(Vector3.forward, false);
                            NormalAttackTF.gameObject.SetActive(false);
                            SetGunLight(false);
                        }
                    }
                }
                break;
            case StateEnum.SpecialHurt:
                if (curAnimatorStateInfo.IsName("SpecialHurt"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Stun:
                if (curAnimatorStateInfo.IsName("Stun"))
                {
                    if (!IsDisControl)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.HardHurt:
                if (curAnimatorStateInfo.IsName("HardHurt"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.SpecialAttack:
                if (curAnimatorStateInfo.IsName("SpecialAttack"))
                {
                    // Animator speed follows the curve over the clip. For example, a curve value
                    // of 0.5 at normalized time 0.3 plays that part at half speed.
                    myAnimator.speed = MySpecialAttack.curve.Evaluate(curAnimatorStateInfo.normalizedTime);
                    if (BePlayerTransform && BeTransformRobot) {
                        if (isAttack) {
                            if (!NormalAttackTF.gameObject.activeSelf) {
                                NormalAttackTF.gameObject.SetActive(true);
                            }
                            getAttackI();
                        }
                        else {
                            NormalAttackTF.gameObject.SetActive(false);
                            SetGunLight(false);
                        }
                    }
                    if (curAnimatorStateInfo.normalizedTime >= MySpecialAttack.SpecialAttackAnima && isAttackFire)
                    {
                        isAttackFire = false;
                        MySpecialAttack.SpecialAttackTF.gameObject.SetActive(true);
                    }
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
                        SetState(StateEnum.Move);
                        NormalAttackTF.gameObject.SetActive(false);
                        SetGunLight(false);
                    }
                }
                break;
            case StateEnum.ShowTankCome:
                if (curAnimatorStateInfo.IsName("ShowTankCome"))
                {
                    // The body drives forward from comePosZ at RunSpeed. From −10 at speed 5 the
                    // drive-in takes about 2 s, then the position snaps to exactly 0 and the
                    // camera, health bar and shadow come back.
                    if (MyTFBody.localPosition.z < 0)
                    {
                        MyTFBody.Translate(Vector3.forward * RunSpeed * Tool.deltaTime);
                    }
                    else
                    {
                        SetState(StateEnum.Move);
                        CameraMgr.self.isCanMove = true;
                        MyTFBody.localPosition = Vector3.zero;
                        Data.self.isNonShowHpTF = false;
                        shadowTF.gameObject.SetActive(true);
                        isShowTank = false;
                        if (Data.self.isDirectStart)
                        {
                            IsDisControl = false;
                        }

                        if (IsShiYong && id == 3)
                        {
                            IsDisControl = false;
                        }
                        if (Data.self.endlessMode) {
                            EndLessModeMgr.Instance.SetPlayerComeIn();
                        }
                    }
                }
                break;
            case StateEnum.PaQi:
                if (curAnimatorStateInfo.IsName("PaQi"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        // Id 4 starts the task animation itself when its PaQi clip ends.
                        if (id == 4) {
                            GamePanel.self.setStartTaskAni();
                        }
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Transform:
                if (curAnimatorStateInfo.IsName("Transform"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        // Finishing the transform is handed to Player_CarAndRobot, which is called
                        // every frame while the finished clip remains current.
                        Player_CarAndRobot.self.SetTransformRobot();
                    }
                }
                break;
            case StateEnum.TransformCar:
                if (curAnimatorStateInfo.IsName("TransformCar"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        Player_CarAndRobot.self.SetTransformCar();
                    }
                }
                break;
            case StateEnum.SpecialPose:
                if (curAnimatorStateInfo.IsName("SpecialPose"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.RushReady:
                if (curAnimatorStateInfo.IsName("RushReady")) {
                    if (curAnimatorStateInfo.normalizedTime >= 1) {
                        if (readyComplete != null) {
                            readyComplete();
                        }
                    }
                }
                break;
            case StateEnum.RushEnd:
                if (curAnimatorStateInfo.IsName("RushEnd")) {
                    // RushEnd returns to Move halfway through its clip instead of at the end.
                    if (curAnimatorStateInfo.normalizedTime >= 0.5f) {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Rushing:
                if (curAnimatorStateInfo.IsName("Rushing"))
                {
                    myTF.rotation = Quaternion.Slerp(myTF.rotation, lookQua, rotateSpeed * Tool.deltaTime);
                }
                break;
            case StateEnum.FlyAway:
                awaySpeed = flyAwaySpeed;
                // The player is pushed along its local back direction at flyAwaySpeed until its
                // rear edge reaches the camera's start door z, then stops while the clip plays
                // out.
                if (CameraMgr.self.CurDoorSPos.z >= myTF.position.z - myTFWidth) {
                    awaySpeed = 0;
                }
                myTF.Translate(Vector3.back * awaySpeed * Tool.deltaTime);
                if (curAnimatorStateInfo.IsName("FlyAway")) {
                    if (curAnimatorStateInfo.normalizedTime >= 1) {
                        IsDisControl = false;
                        SetState(StateEnum.Move);
                    }
                }
                break;
        }
    }
    void SetCheckKeyboard()
    {
        // Whenever buttons are disabled, keyboard input is ignored entirely, so releases of A, D
        // or J during that time do not reach SetControlMove or SetControlAttack.
        if (!CameraMgr.self.isSceneStart && Data.self.beBtnDisable) {
            return;
        }
        if (Data.self.beBtnDisable)
        {
            return;
        }

        if (Input.GetKey(KeyCode.A))
        {
            isKeyBoardControl = true;
            SetControlMove(true, false);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            isKeyBoardControl = true;
            SetControlMove(true, true);
        }
        else
        {
            isKeyBoardControl = false;
        }

        // Releasing J clears the attack flag only in direct-start runs. Otherwise isAttack is left
        // as other callers of SetControlAttack set it.
        if (Input.GetKey(KeyCode.J))
        {
            SetControlAttack(true);
        }
        else if (Data.self.isDirectStart)
        {
            SetControlAttack(false);
        }

        // Skill 0 fires on release of key 1, not on press.
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            SetControlSkill(0);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            SetState(StateEnum.SpecialAttack);
        }
    }
    public void SetShowTankCome()
    {
        WDebug.WLog("展示坦克进入动画");
        isShowTank = true;
        IsDisControl = true;
        Tool.SetLocalPositionZ(MyTFBody, comePosZ);        
        Data.self.isNonShowHpTF = true;
        shadowTF.gameObject.SetActive(false);
        CameraMgr.self.isCanMove = false;
        SetState(StateEnum.ShowTankCome);
    }
    void SetCheckData()
    {
        // Runs every frame from Update. It ticks the shield and stun timers, records per-frame
        // movement, drives the idle prompt and, in attack mode, refreshes targets.
        if (curShieldBuffTime > 0)
        {
            curShieldBuffTime -= Tool.deltaTime;
            if (curShieldBuffTime <= 0)
            {
                curShieldDamageDef = 0;
                shieldBuffEffectTF.gameObject.SetActive(false);
            }
        }
        if (curStunTime > 0 && curStateType == StateEnum.Stun)
        {
            curStunTime -= Tool.deltaTime;
            if (curStunTime <= 0)
            {
                stunEffectTF.gameObject.SetActive(false);
                if (carBear != null) {
                    carBear.SetStateType(CarBear.StateType.Idle);
                }
                IsDisControl = false;
            }
        }
        
        curMoveV3 = myTF.position - lastPositonV3;
        lastPositonV3 = myTF.position;
        
        if (!Data.self.isAttackMode && ChapterMgr.self.GameStart)
        {
            
            // Outside attack mode, each frame without forward z progress adds to CurStayTm. For
            // example, with MaxStayTm 3, the go-right prompt appears once 3 s have passed and
            // stays until a forward step resets the count and hides it.
            if (curMoveV3.z <= 0)
            {
                if (CurStayTm >= MaxStayTm)
                {
                    GamePanel.self.showGoRightAni(true);
                }
                CurStayTm += Tool.deltaTime;
            }
            else
            {
                if (CurStayTm != 0)
                {
                    GamePanel.self.showGoRightAni(false);
                    CurStayTm = 0;
                }
            }
        }

        if (Data.self.isAttackMode)
        {
            checkAttackSkyEnemy();
            FrozenPlayerPos();
        }
        else
        {
            if (isSetFrozen)
            {
                isSetFrozen = false;
            }
        }
    }    
    void Update()
    {
        // On a moving platform or in attack mode, any rigidbody velocity is zeroed every frame, so
        // only Translate moves the player.
        if (isOnPlane || Data.self.isAttackMode)
        {
            if (thisRigidbody.velocity != Vector3.zero)
            {
                thisRigidbody.velocity = Vector3.zero;
            }
        }

        // The shared loop sound is stopped when the player cannot or is not moving, but only if
        // this player has a move clip.
        if (Data.self.beBtnDisable || IsDisControl || !beMoveIng)
        {
            if (SoundEffectMgr.self && SoundEffectMgr.self.loopaudio.isPlaying && moveAC != null)
            {
                SoundEffectMgr.self.SetPlayloopAC(false);
            }
        }
        // In fly mode none of the per-frame logic below runs.
        if (Data.self.beFlyModel) {
            return;
        }
        // bodyCenterV3 is refreshed before input and targeting because CheckFrontEnemy and
        // CheckMonsterIsFront read it in this same frame.
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        SetCheckKeyboard();
        SetCheckAnimState();
        SetCheckData();
        SetControlSpecialAttack();
        CheckTransform();
        SetAttackGunRotation();
        // A trial of the last player slot, if it is a car, counts down tryRobotTM (0.8 s after
        // Start) and then starts the robot transform once.
        if (tryRobotTM > 0 && id == Data.MaxPlayer - 1 && BePlayerTransform && !BeTransformRobot && IsShiYong) {
            tryRobotTM -= Tool.deltaTime;
            if (tryRobotTM < 0) {
                SetTransformRobot(true);
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            SetTransformCar(true);
        }
    }
    /// <summary>
    /// Turning flips the yaw between 0 and 180 and negates MyTFBody's x scale. Body scale 1 becomes
    /// −1 when turning left and 1 again when turning right. Calls that match the current facing
    /// change nothing.
    /// </summary>
    public void SetRotation(bool IsRight)
    {
        if (isLookRight)
        {
            if (!IsRight)
            {
                myTF.eulerAngles = new Vector3(0, 180, 0);
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
                isLookRight = false;
            }
        }
        else
        {
            if (IsRight)
            {
                myTF.eulerAngles = Vector3.zero;
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
                isLookRight = true;
            }
        }
    }
    /// <summary>
    /// Movement is only allowed in Move or Attack and before game over. Attacking walks at
    /// WalkSpeed; otherwise the player runs at RunSpeed.
    /// </summary>
    public void SetControlMove(bool isDown, bool isRight)
    {
        if ((curStateType != StateEnum.Move && curStateType != StateEnum.Attack) || Data.self.isGameOver)
        {
            SetAttackGunRotation();
            return;
        }

        isMove = isDown;
        isMoveRight = isRight;
        if (isMove && !IsDisControl && CheckCanMove() && !Data.self.IsPlayerInSkill)
        {            
            // Against a SmashBoss in attack mode the player turns to face the input direction and
            // always moves along its own forward. Elsewhere it keeps facing and moves left with a
            // negative speed and a negative Forward value.
            if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.SmashBoss)
            {
                SetRotation(isMoveRight);
                if (curStateType == StateEnum.Attack)
                {
                    isRun = false;
                    myAnimator.SetFloat("Forward", 1);
                    curMoveSpeed = WalkSpeed;
                    if (BeTransformRobot) {
                        myAnimator.SetInteger("AttackI", 2);
                    }
                }
                else
                {
                    isRun = true;
                    myAnimator.SetFloat("Forward", 2);
                    curMoveSpeed = RunSpeed;
                }
            }
            else if (!isRight)
            {
                if (curStateType == StateEnum.Attack)
                {
                    isRun = false;
                    myAnimator.SetFloat("Forward", -1);
                    curMoveSpeed = -WalkSpeed;
                    if (BeTransformRobot) {
                        myAnimator.SetInteger("AttackI", 1);
                    }
                }
                else
                {
                    isRun = true;
                    myAnimator.SetFloat("Forward", -2);
                    curMoveSpeed = -RunSpeed;
                }
            }
            else if (curStateType == StateEnum.Attack)
            {
                isRun = false;
                myAnimator.SetFloat("Forward", 1);
                curMoveSpeed = WalkSpeed;
                if (BeTransformRobot)
                {
                    myAnimator.SetInteger("AttackI", 2);
                }
            }
            else
            {
                isRun = true;
                myAnimator.SetFloat("Forward", 2);
                curMoveSpeed = RunSpeed;
            }
            // Movement is along the local forward axis. For example, RunSpeed 6 at a 0.02 s frame
            // moves 0.12 units.
            myTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);

            beMoveIng = true;
            if (!SoundEffectMgr.self.loopaudio.isPlaying && moveAC != null)
            {
                SoundEffectMgr.self.SetPlayloopAC(moveAC);
            }
        }
        else
        {
            // Reached on release and also when movement is blocked by a locked state, an enemy
            // ahead, a door edge or a running skill. The Forward reset is skipped during a guided
            // path move.
            isRun = false;
            beMoveIng = false;
            curMoveSpeed = 0;
            if (myAnimator.gameObject.activeInHierarchy && !isGuideMove)
            {
                myAnimator.SetFloat("Forward", 0);
            }
            if (myAnimator.gameObject.activeInHierarchy && BeTransformRobot) {
                myAnimator.SetInteger("AttackI", 0);
            }
        }
        SetAttackGunRotation();
    }
    public void SetIdle() {
        if (myAnimator.gameObject.activeInHierarchy)
        {
            myAnimator.SetFloat("Forward", 0);
        }
        if (myAnimator.gameObject.activeInHierarchy && BeTransformRobot)
        {
            myAnimator.SetInteger("AttackI", 0);
        }
    }
    /// <summary>
    /// Moves along the path at walkSpeed units per second. isGuideMove keeps SetControlMove from
    /// resetting Forward to 0 until the path ends.
    /// </summary>
    public void SetPlayerGuideMove(WalkPathControl walkPath, float walkSpeed)
    {
        isGuideMove = true;
        myAnimator.SetFloat("Forward", 1);
        transform.DOPath(walkPath.pointPath, walkSpeed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() => {
            isGuideMove = false;
        });
    }
    /// <summary>
    /// 获取当前移动速度
    /// </summary>
    /// <returns></returns>
    public float GetCurMoveSpeed()
    {
        return curMoveSpeed;
    }
    /// <summary>
    /// Against a SmashBoss in attack mode, movement is never blocked. Otherwise moving right is
    /// refused when an enemy is ahead or the end door is within one width. For example, door end z
    /// 50 with the player at 49.5 and width 1 gives 50 ≤ 50.5, so the player is blocked.
    /// </summary>
    bool CheckCanMove()
    {
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.SmashBoss)
        {
            return true;
        }
        if (isMoveRight)
        {
            if (CheckFrontEnemy() || CameraMgr.self.CurDoorEPos.z <= myTF.position.z + myTFWidth)
            {
                return false;
            }
        }
        else
        {
            if (CameraMgr.self.CurDoorSPos.z >= myTF.position.z - myTFWidth)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检查陷阱门的位置是否在玩家移动方向上
    /// </summary>
    bool CheckFrontDoor(bool isMoveRight)
    {
        //是否为无限模式
        if (!Data.self.isPlayerTrunX)
        {
            if (isMoveRight)
            {
                return CameraMgr.self.recordMaxDoorPos <= myTF.position.z + myTFWidth;
            }
            else
            {
                return CameraMgr.self.recordMinDoorPos >= myTF.position.z - myTFWidth;
            }
        }
        else
        {
            if (isMoveRight)
            {
                return CameraMgr.self.recordMinDoorPos >= myTF.position.x - myTFWidth;
            }
            else
            {
                return CameraMgr.self.recordMaxDoorPos <= myTF.position.x + myTFWidth;
            }
        }
    }
    /// <summary>
    /// True when the nearest front enemy is within the two widths added together ahead of the
    /// player. A cage, a dead target or a flying allalin boss does not block, except for a dead
    /// target that must levitate.
    /// </summary>
    bool CheckFrontEnemy()
    {
        BOSS_allalin bossAllalin = null;
        Cage cage = null;
        if (autoAttackBiont != null)
        {
            bossAllalin = autoAttackBiont.GetComponent<BOSS_allalin>();
            cage = autoAttackBiont.GetComponent<Cage>();
        }
        if (autoAttackBiont == null || autoAttackBiont.isDead || cage != null || (bossAllalin != null && bossAllalin.isInSky))
        {
            if (autoAttackBiont != null && autoAttackBiont.isDead && autoAttackBiont.isNeedLevitate)
            {
                if (minDistanceSkyBiont == null)
                {
                    return autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + autoAttackBiont.myTFWidth;
                }
                return autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + autoAttackBiont.myTFWidth || minDistanceSkyBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + minDistanceSkyBiont.myTFWidth;
            }
            return false;
        }
        if (minDistanceSkyBiont == null)
        {
            if (Data.self.isPlayerTrunX)
            {
                return bodyCenterV3.x - autoAttackBiont.bodyCenterV3.x <= myTFWidth + autoAttackBiont.myTFWidth;
            }
            // The gap between centres is compared with the two widths added together. For example,
            // player z 10, target z 11.8 and both widths 1 gives 1.8 ≤ 2, so the enemy blocks. In
            // the turned-X branch above, the front is toward −x, so the player x minus the target
            // x is used.
            return autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + autoAttackBiont.myTFWidth;
        }
        if (Data.self.isPlayerTrunX)
        {
            return autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + autoAttackBiont.myTFWidth || minDistanceSkyBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + minDistanceSkyBiont.myTFWidth;
        }
        return autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + autoAttackBiont.myTFWidth || minDistanceSkyBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + minDistanceSkyBiont.myTFWidth;
    }

    /// <summary>
    /// The flag is stored first and then forced false while control is locked or the game has
    /// ended, so input held during those times is dropped.
    /// </summary>
    public void SetControlAttack(bool isDown)
    {
        isAttack = isDown;
        if (IsDisControl || Data.self.isGameOver || Data.self.isGameWin)
        {
            isAttack = false;
        }
    }
    void SetControlSpecialAttack()
    {
        // The special attack fires automatically once anger reaches MaxAngry, but not while dead,
        // in a skill, during the drive-in or during a player skill. Entering SpecialAttack resets
        // curAngry to 0.
        if (!IsHaveSpecialAttack || isDead || isInSkill || isShowTank || curStateType == StateEnum.SkillPre
            || curStateType == StateEnum.SkillEnd || curStateType == StateEnum.Skill || Data.self.IsPlayerInSkill)
        {
            return;
        }
        if (curAngry >= (int)Data.self.PlayerPropertys[id].MaxAngry)
        {
            SetState(StateEnum.SpecialAttack);
        }
    }

    /// <summary>
    /// 检查天空怪物
    /// </summary>
    void checkAttackSkyEnemy()
    {
        // Three passes fill the targeting fields. The first finds the nearest thing in front among
        // ground enemies, sky enemies and cages, the second the nearest sky enemy in front, and
        // the third the nearest attackable enemy in front and on screen.
        enemyList.Clear();
        allEnemys.Clear();

        #region 锁定最近目标且最近目标是否有可进攻目标
        enemyList.AddRange(Data.self.curGroundEnemyBionts);
        enemyList.AddRange(Data.self.curSkyEnemyBionts);

        allEnemys.AddRange(enemyList);
        allEnemys.AddRange(Data.self.curCages);
        // The float limit starts at int.MaxValue, so any candidate in front replaces it.
        float minDistance = int.MaxValue;
        minDistanceEnemyBiont = null;
        minDistanceCanAttackEnemy = null;
        minDistanceSkyBiont = null;
        // 1.获取最近的目标
        for (int i = 0; i < allEnemys.Count; i++)
        {
            Biont curBiont = allEnemys[i];
            float distance = Vector3.Distance(curBiont.myTF.position, myTF.position);
            if (distance < minDistance && Vector3.Distance(curBiont.myTF.position, myTF.position) <= distance)
            {
                if (CheckMonsterIsFront(curBiont))
                {
                    minDistance = distance;
                    minDistanceEnemyBiont = curBiont;
                }
            }
        }
        //----------天空怪物-------------
        minDistance = int.MaxValue;
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            Biont curBiont = Data.self.curSkyEnemyBionts[i];
            float distance = Vector3.Distance(curBiont.myTF.position, myTF.position);
            if (distance < minDistance && Vector3.Distance(curBiont.myTF.position, myTF.position) <= distance)
            {
                if (CheckMonsterIsFront(curBiont))
                {
                    minDistance = distance;
                    minDistanceSkyBiont = curBiont;
                }
            }
        }
        // 2.判断范围内是否可以攻击，不能攻击则判断下一位
        minDistance = int.MaxValue;
        for (int e = 0; e < enemyList.Count; e++)
        {
            Biont curBiont = enemyList[e];
            float distance = Vector3.Distance(curBiont.myTF.position, myTF.position);
            if (distance < minDistance)
            {
                bool isInCamea = curBiont.GetBeInCamera();
                if (Vector3.Distance(curBiont.myTF.position, myTF.position) <= distance)
                {
                    if (CheckMonsterIsFront(curBiont) && isInCamea)
                    {
                        // Invincible enemies are skipped as attack targets unless they carry a
                        // Monster3 or BossFly component.
                        if (!curBiont.BeInvincible || curBiont.GetComponent<Monster3>() != null || curBiont.GetComponent<BossFly>() != null)
                        {
                            minDistance = distance;
                            minDistanceCanAttackEnemy = curBiont;
                        }
                    }
                }
            }
        }

        // With no enemy to attack, the nearest on-screen destructible object is taken by absolute
        // z gap. There is no front check, so it can lie behind the player.
        if (minDistanceCanAttackEnemy == null)
        {
            // 2.1特殊这里检测可破坏物体
            minDistance = int.MaxValue;
            List<Biont> curDestroyObjs = Data.self.curDestroyObj;
            for (int i = 0; i < curDestroyObjs.Count; i++)
            {
                if (curDestroyObjs[i] && curDestroyObjs[i].GetBeInCamera())
                {
                    float distance = curDestroyObjs[i].myTF.position.z - myTF.position.z;
                    if (Mathf.Abs(distance) < minDistance)
                    {
                        minDistance = Mathf.Abs(distance);
                        minDistanceCanAttackEnemy = curDestroyObjs[i];
                    }
                }
            }
        }


        // In cage chapters, if still nothing was found, the nearest live cage that is in front and
        // on screen becomes the target.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType ==
            ChapterTargetType.SmashCage)
        {
            // 2.2特殊这里检测笼子_深海
            if (minDistanceCanAttackEnemy == null)
            {
                minDistance = int.MaxValue;
                List<Biont> curDestroyObjs = Data.self.curCages;
                for (int i = 0; i < curDestroyObjs.Count; i++)
                {
                    if (curDestroyObjs[i] && curDestroyObjs[i].GetBeInCamera() && !curDestroyObjs[i].isDead && CheckMonsterIsFront(curDestroyObjs[i]))
                    {
                        float distance = curDestroyObjs[i].myTF.position.z - myTF.position.z;
                        if (Mathf.Abs(distance) < minDistance)
                        {
                            minDistance = Mathf.Abs(distance);
                            minDistanceCanAttackEnemy = curDestroyObjs[i];
                        }
                    }
                }
            }
        }

        // autoAttackBiont feeds CheckFrontEnemy's blocking test, and AutoAttackEnemy feeds
        // getAttackI's aiming. The first may be a cage, which CheckFrontEnemy treats as
        // non-blocking.
        autoAttackBiont = minDistanceEnemyBiont;
        AutoAttackEnemy = minDistanceCanAttackEnemy;
        #endregion
    }
    /// <summary>
    /// 检查对象是否在玩家正前方
    /// </summary>
    bool CheckMonsterIsFront(Biont biont)
    {
        //向右看
        if (isLookRight)
        {
            //非无限模式
            if (!Data.self.isPlayerTrunX)
            {
                return biont.myTF.position.z >= bodyCenterV3.z;
            }
            else
            {
                #region 无尽模式需为X轴
                // In turned-X mode the front is toward −x when looking right, so the comparison
                // signs are the reverse of the z branch.
                return biont.myTF.position.x <= bodyCenterV3.x;
                #endregion
            }
        }
        //向左看
        else
        {
            //非无尽模式
            if (!Data.self.isPlayerTrunX)
            {
                return biont.myTF.position.z <= bodyCenterV3.z;
            }
            else
            {
                #region 无尽模式需为X轴
                return biont.myTF.position.x >= bodyCenterV3.x;
                #endregion
            }

        }
    }
    /// <summary>
    /// 获取当前攻击方向
    /// </summary>
    void getAttackI()
    {
        if (AutoAttackEnemy != null && !AutoAttackEnemy.BeInvincible)
        {
            #region 范围内检查是否存在攻击
            if (CameraMgr.self.IsInCameraViewZ(AutoAttackEnemy.myTF.position.z))
            {
                // Only y and z are set here, so x keeps its initial 0, and z is made positive so
                // the aim stays ahead. For example, target y 3 against gun y 1 and target z 10
                // against gun z 4 gives (0, 2, 6), a tilt of about 18.4°.
                AutoAttackV3.y = AutoAttackEnemy.GetShootTarPos().y - GunTF.position.y;
                AutoAttackV3.z = Mathf.Abs(AutoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
                SetGunRotation(AutoAttackV3, true);
            }
            else
            {
                // Targets outside the camera's z view are not aimed at; the gun eases back to
                // straight ahead.
                SetGunRotation(Vector3.forward, true);
            }
            #endregion
        }
        else
        {
            SetGunRotation(Vector3.forward, true);
        }
    }
    public void SetAttackGunRotation() {
        // Robot forms refresh the gun rotation every frame from Update and after each move input,
        // using the current attack flag.
        if (BeTransformRobot) {
            SetGunRotation(Vector3.forward, isAttack);
        }
    }
    void SetGunRotation(Vector3 dircetion, bool beattack)
    {
        if (BeTransformRobot)
        {
            if(GunTFRotate != null) {
                SetGunRotation();
            }
        }
        else
        {
            // Eases the gun with a Slerp factor of 10 × deltaTime. At a 0.02 s frame that closes
            // 20% of the remaining angle each frame.
            GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(dircetion), 10 * Tool.deltaTime);
        }
    }
    public void SetGunRotation() {
        // While the helper reports rotating, the second gun copies the first gun's world rotation
        // with its local roll zeroed. Otherwise it returns to the rotation captured in
        // InitPlayerPhysicalInfo.
        if(GunTFRotate != null && GunTFRotate.UpdateRotate(isAttack)) {
            if (Gun2TF != null) {
                Gun2TF.eulerAngles = new Vector3(GunTF.eulerAngles.x, GunTF.eulerAngles.y, GunTF.eulerAngles.z);
                Gun2TF.localEulerAngles = new Vector3(Gun2TF.localEulerAngles.x, Gun2TF.localEulerAngles.y, 0);
            }
        }
        else if (Gun2TF != null) {
            Gun2TF.localEulerAngles = new Vector3(initGun2Quate.eulerAngles.x, initGun2Quate.eulerAngles.y, initGun2Quate.eulerAngles.z);
        }
    }

    public bool SetControlSkill(int i)
    {
        // Returns false without side effects when the skill cannot start. The SpecialAttack and
        // HardHurt check below repeats SetState's tutorial exception so that the two agree.
        if (Data.self.IsPlayerInSkill || IsDisControl || curStateType == StateEnum.Skill || curStateType == StateEnum.Dead
            || Data.self.isGameWin || Data.self.isGameOver) {
            return false;
        }

        if (curStateType == StateEnum.SpecialAttack || curStateType == StateEnum.HardHurt)
        {
            if (!PanelTeach.bePanelActive() || PanelTeach.self.teachEnum != TeachEnum.Teach_Tank1_Skill)
            {
                return false;
            }
        }

        // With a skill animation and a special attack, the skill starts through SkillPre, and
        // SetCheckAnimState advances it. With only an animation, control locks for the delay and
        // then Skill is entered. Without an animation, the skill object is simply activated after
        // the delay.
        if (IsHaveSkillAnima)
        {
            if (IsHaveSpecialAttack) {
                SetState(StateEnum.SkillPre);
            }
            else {
                IsDisControl = true;
                Tool.SetCoroutine(this, delegate ()
                {
                    IsDisControl = false;
                    SetState(StateEnum.Skill);
                }, MySkill[i].delay);
            }
        }
        else
        {
            IsDisControl = true;
            Tool.SetCoroutine(this, delegate ()
            {
                IsDisControl = false;
                MySkill[i].SkillTF.gameObject.SetActive(true);
            }, MySkill[i].delay);
        }
        if (carBear != null)
        {
            carBear.SetStateType(CarBear.StateType.Skill);
        }
        // The skill sound plays immediately, before any delay. true is returned once the skill has
        // been scheduled.
        SoundEffectMgr.self.SetPlayEffectAC(Data.self.PlayerPropertys[id].SkillPropertys[i].SkillAudioClip);
        
        return true;
    }

    /// <summary>
    /// Moves the body for the skill pose in 0.1 s and back in 0.05 s. For gold models the target is
    /// half the camera z area from the left edge: area 20, edge 0 and player z 4 give local +6
    /// facing right. Facing left gives −6 in a 180°-turned frame; both land at world z 10.
    /// </summary>
    void SetShowSkillMove(bool IsUp)
    {
        float distance = 0;
        if (IsUp)
        {
            if (!isGoldJiJia)
            {
                if (isLookRight)
                {
                    distance = CameraMgr.self.AreaLeftPos[1] - myTF.position.z + myTFWidth;
                }
                else
                {
                    distance = myTF.position.z - CameraMgr.self.getCornersPos()[1].z + myTFWidth;
                }

                // Non-gold models rise 10% of the camera's y area (id 4 stays at 0) and keep their
                // current body rotation.
                skillGoalPosV3 = new Vector3(0, id == 4 ? 0 : CameraMgr.self.TheCameraYArea * 0.1f, distance);
                skillGoalRotateV3 = MyTFBody.localEulerAngles;
            }
            else
            {
                if (isLookRight) {
                    distance = 0.5f * CameraMgr.self.TheCameraZArea - (myTF.position.z - CameraMgr.self.AreaLeftPos[1]);
                }
                else {
                    distance = myTF.position.z - CameraMgr.self.AreaLeftPos[1] - 0.5f * CameraMgr.self.TheCameraZArea;
                }
                skillGoalPosV3 = new Vector3(0, CameraMgr.self.TheCameraYArea * skillHigh, distance);
                skillGoalRotateV3 = isLookRight ? new Vector3(30, 90, 0) : new Vector3(30, -90, 0);
            }
            MyTFBody.DOLocalMove(skillGoalPosV3, .1f);
            MyTFBody.DOLocalRotate(skillGoalRotateV3, .1f);
        }
        else
        {
            MyTFBody.DOLocalMove(Vector3.zero, .05f);
            MyTFBody.DOLocalRotate(Vector3.zero, .05f).OnComplete(() => {
                MyTFBody.DOKill();
            });
        }
    }

    public void SetAddCoin(int num)
    {
        LItemManager.Instance.AddItem(EItemType.TB, num);
        if (CoinEffectObj)
        {
            Data.self.objectPool.SetSpawn(CoinEffectObj, bodyCenterV3, Quaternion.identity, SpawnParentTF, true);
        }
    }
    public void SetAddAnger()
    {
        // Anger grows by AngleAddWithCombo while below the cap and is clamped on the call after it
        // passes. For example, cap 100 and step 30 give 30, 60, 90, 120, then 100. The special
        // attack already fires on reaching 120.
        if (curAngry < (int)Data.self.PlayerPropertys[id].MaxAngry)
        {
            curAngry += (int)Data.self.PlayerPropertys[id].AngleAddWithCombo;
        }
        else
        {
            curAngry = (int)Data.self.PlayerPropertys[id].MaxAngry;
        }
        curTransformCD++;
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        WDebug.WLog("坦克受到伤害");
        // Hits are ignored during skills, fly-away, the drive-in, trials, the shield, transforms
        // and boss camera moves, when the player is already at 0 hp, or when the attack value is
        // not positive.
        if (curStateType == StateEnum.SkillPre || curStateType == StateEnum.SkillEnd || curStateType == StateEnum.Skill || curStateType == StateEnum.FlyAway ||
            curHp <= 0 || attack <= 0 || Data.self.isGameWin || isShowTank || isInSkill || IsShiYong || curShieldBuffTime > 0 || BeTransformRobotAni || BeTransformCarAni
            || Data.self.BeBossComeCamera)
        {
            return;
        }
        // When GetPassChapterI() is below 0, damage becomes 0 once hp is at or below 80%. For
        // example, with maxHp 500, a hit at 450 hp still lands, but nothing does at 400 hp. The
        // debuff below still applies.
        if (GameDataSave.GetPassChapterI()<0 && curHp * 1f / maxHp <= 0.8f) {
            attack = 0;
        }

        // Direct-start runs never lose hp, so they can only die if hp is already 0 or below.
        if (!Data.self.isDirectStart)
        {
            curHp -= attack;
        }

        if (curHp > 0)
        {
            switch (hurtType)
            {                
                case HurtType.Stun:
                    SetDebuff(HurtType.Stun, debuffTm);
                    break;
                case HurtType.Forzen:
                    SetDebuff(HurtType.Forzen, debuffTm);
                    break;
                case HurtType.SpecialHurt:
                    SetDebuff(HurtType.SpecialHurt);
                    break;
                case HurtType.HardHurt:
                    SetDebuff(HurtType.HardHurt);
                    break;
                case HurtType.Red:
                    // Red hits switch the redBody objects on; they are not switched off here.
                    foreach (var item in redBody)
                    {
                        item.gameObject.SetActive(true);
                    }
                    break;
                case HurtType.Immobilize:
                    SetDebuff(HurtType.Immobilize, debuffTm);
                    break;
                case HurtType.FlyAway:
                    SetState(StateEnum.FlyAway);
                    break;
            }
        }
        else
        {
            SetDead();
        }
    }

    void SetDead()
    {
        // Enemies are retargeted, input is locked for 0.1 s, and then the coroutine hides the body
        // and opens the relive panel (or just logs in direct-start runs).
        isDead = true;
        Data.self.SetEnemyTarget();
        if (NormalAttackTF != null && NormalAttackTF.gameObject.activeSelf)
        {
            NormalAttackTF.gameObject.SetActive(false);
            SetGunLight(false);
        }
        Data.self.objectPool.SetSpawn(DeadEffect, myTF.position, Quaternion.identity, null, true);
        Data.self.beBtnDisable = true;
        StartCoroutine(SetDeadState());
    }

    IEnumerator SetDeadState()
    {        
        yield return new WaitForSeconds(.1f);
        Data.self.beBtnDisable = false;
        MyTFBody.gameObject.SetActive(false);
        if (Data.self.isDirectStart)
        {
            Debug.Log("主角死了，重新开始吧！");
        }
        else
        {
            PanelGameRelive.OpenPanel();
        }
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudio[UnityEngine.Random.Range(0, DeadAudio.Length)]);
    }

    public void SetWinState() {
        StartCoroutine(StartWinState());
    }

    IEnumerator StartWinState() {
        WaitForSeconds tempWFS = new WaitForSeconds(.1f);
        // Waits in 0.1 s steps, reusing one WaitForSeconds, until any running Skill finishes. Only
        // then does it lock control and enter Win.
        while (curStateType == StateEnum.Skill) {
            yield return tempWFS;
        }
        IsDisControl = true;
        SetState(StateEnum.Win);
    }
    public void SetRevive()
    {
        ReviveEffectTF.gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(reviveAC[UnityEngine.Random.Range(0, reviveAC.Length)]);
        MyTFBody.gameObject.SetActive(true);
        // SetInit's switch to Move is allowed because Dead only accepts Move. The 5 s shield then
        // makes SetReceiveAttack ignore hits while the player recovers.
        SetInit();
        SetShieldBuff(5);
        Data.self.curReviveNum++;        
        Data.self.SetEnemyTarget();
        stunEffectTF.gameObject.SetActive(false);
        if (carBear != null)
        {
            carBear.SetStateType(CarBear.StateType.Idle);
        }       
    }
    /// <summary>
    /// 设置当前坦克的护盾状态
    /// </summary>
    public void SetShieldBuff(float shieldBuffTime)
    {
        curShieldBuffTime = shieldBuffTime;
        shieldBuffEffectTF.gameObject.SetActive(true);
    }
    void SetDebuff(HurtType hurtType, float DebuffTm = 0)
    {
        switch (hurtType)
        {
            case HurtType.Stun:
                // The stun length must be stored before SetState, because the Stun entry copies
                // this field into curStunTime.
                debuffTm = DebuffTm;
                SetState(StateEnum.Stun);
                break;
            case HurtType.Forzen:
                break;
            case HurtType.SpecialHurt:
                // A special or hard hurt during a stun clears the stun visuals and returns control
                // before entering the hurt state. curStunTime is left as is, but it only counts
                // down while the state is Stun.
                if (curStunTime > 0 && curStateType == StateEnum.Stun)
                {
                    if (carBear != null) {
                        carBear.SetStateType(CarBear.StateType.Idle);
                    }
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
                SetState(StateEnum.SpecialHurt);
                break;
            case HurtType.HardHurt:
                if (curStunTime > 0 && curStateType == StateEnum.Stun)
                {
                    if (carBear != null) {
                        carBear.SetStateType(CarBear.StateType.Idle);
                    }
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
                HardHurtEffectTF.gameObject.SetActive(true);
                SetState(StateEnum.HardHurt);
                break;
        }
    }
    /// <summary>
    /// Chooses the intro after the opening dialogue. Endless mode and most chapters start the task
    /// animation directly. Chapter 0 opens the move tutorial, falling back to the task animation if
    /// the panel does not open, and chapter 1 offers a trial of tank 4 when it is not owned.
    /// </summary>
    void SetTeach()
    {
        if (Data.self.endlessMode)
        {
            GamePanel.self.setStartTaskAni();
            return;
        }
        switch (Data.self.selectChapterI)
        {
            case 0:
                if (!PanelTeach.OpenPanel(TeachEnum.Teach_Move, GamePanel.self.joystick.transform, Data.self.selectChapterI))
                {
                    GamePanel.self.setStartTaskAni();
                }

                break;
            case 4:
                GamePanel.self.setStartTaskAni();
                break;
            case 1:
                if (!GameDataSave.BeHas(RoleType.T_Tank, 4))
                {
                    PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false, null);
                }
                else
                {
                    GamePanel.self.setStartTaskAni();
                }
                break;
            default:
                GamePanel.self.setStartTaskAni();
                break;
        }
    }

    void FrozenPlayerPos()
    {
    }
    /// <summary>
    /// 检查坦克的状态
    /// </summary>
    void CheckTransform()
    {
        if (TransformRobotAni != null && TransformRobotAni.gameObject.activeSelf && Data.self.curPlayerI == 3) {
            TransformRobotAni.UpdateLogic();
        }

        // In robot form, standing still in Move for MaxSpecialPoseDelayTM seconds plays
        // SpecialPose; SpecialPose returns to Move when its clip ends. Robot forms return here and
        // never reach the car auto-transform below.
        if (BePlayerTransform && BeTransformRobot)
        {
            if (curStateType == StateEnum.Move && !isMove)
            {
                curSpecialPoseDelayTM += Tool.deltaTime;
                if (curSpecialPoseDelayTM >= MaxSpecialPoseDelayTM)
                {
                    SetState(StateEnum.SpecialPose);
                }
            }
            return;
        }

        if (!BePlayerTransform || BeTransformRobot)
        {
            return;
        }

        if (isDead || isInSkill || isShowTank || curStateType == StateEnum.SkillPre
            || curStateType == StateEnum.SkillPre || curStateType == StateEnum.SkillEnd || Data.self.IsPlayerInSkill)
        {            
            return;
        }

        // Car forms start the robot transform once enough anger gains have built up
        // curTransformCD, except when the current player index is 4.
        if (curTransformCD >= MaxTransformCD && !BeTransformRobotAni)
        {
            if (Data.self.curPlayerI != 4)
            {
                SetTransformRobot(true);
            }
        }
    }
    public bool TransfromDragonGod()
    {
        // Returns false, doing nothing, while any blocking condition holds. A successful call also
        // stops the shared loop sound.
        if (isDead || isInSkill || isShowTank || isDisControl || curStateType == StateEnum.SkillPre || curStateType == StateEnum.SkillPre 
            || curStateType == StateEnum.SkillEnd || Data.self.IsPlayerInSkill || Data.self.beBtnDisable || curStateType == StateEnum.FlyAway
            || curAnimatorStateInfo.IsName("SpecialAttack") ) {
            return false;
        }
        // When curDragonGodState holds the value SetTransformCar writes, the player turns into the
        // robot; otherwise it turns into the car.
        if (curDragonGodState == UiRole.LongShenState.龙)
        {
            SetTransformRobot(true);
            SoundEffectMgr.self.SetPlayloopAC(false);
            return true;
        }
        else
        {
            SetTransformCar(true);
            SoundEffectMgr.self.SetPlayloopAC(false);
            return true;
        }
    }

    /// <summary>
    /// 开始设置坦克变身为机甲
    /// </summary>
    public void SetTransformRobot(bool beStart)
    {
        // curDragonGodState is updated in both phases, before the transform has finished.
        curDragonGodState = UiRole.LongShenState.机甲;
        if (beStart)
        {
            IsDisControl = true;
            WDebug.WLog("玩家失控_车变形为机甲");
            if (MyHPTF != null)
            {
                MyHPTF.SetActive(false);
            }
            // Entering Transform sets BeTransformRobotAni, so SetState calls, including the
            // SetState(Move) in the finishing branch below, have no effect until that flag is
            // cleared.
            SetState(StateEnum.Transform);
            for (int i = 0; i < aniCarTFs.Length; i++)
            {
                aniCarTFs[i].gameObject.SetActive(true);                
            }
            // Car parts are shown at once and robot parts 0.1 s later, so both are visible during
            // the animation. The finishing branch then hides the car parts and leaves only the
            // robot.
            StartCoroutine(ShowRobot());
            if (TransformRobotAni != null)
            {
                TransformRobotAni.gameObject.SetActive(true);
            }
            if(Data.self.curPlayerI == 3) {
                // The scale tween uses the x sign that matches the current facing, so the mirror
                // applied by SetRotation is kept.
                MyTFBody.DOScale(new Vector3(isLookRight ? initScale_Robot.x : -initScale_Robot.x, initScale_Robot.y, initScale_Robot.z), 0.5f); 
            }
            if (SoundEffectMgr.self.E_TransformRobot != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);
            }
            if (shadowTF != null) {
                shadowTF.gameObject.SetActive(false);
            }
            if (bianShenCamera != null) {
                bianShenCamera.SetActive(true);
            }
        }
        else
        {
            WDebug.WLog("车变形为机甲结束设置机甲显示模型");
            IsDisControl = false;
            SetState(StateEnum.Move);
            for (int i = 0; i < aniCarTFs.Length; i++)
            {
                aniCarTFs[i].gameObject.SetActive(beStart);
            }
            for (int i = 0; i < aniRobotTFs.Length; i++)
            {
                aniRobotTFs[i].gameObject.SetActive(!beStart);
            }
            if (bianShenCamera != null)
            {
                bianShenCamera.SetActive(false);
            }
        }
        Data.self.SetEnemyTarget();
    }
    public void SetTransformCar(bool beStart)
    {
        curDragonGodState = UiRole.LongShenState.龙;
        if (beStart)
        {
            IsDisControl = true;
            WDebug.WLog("玩家失控_机甲变为车");
            if (MyHPTF != null)
            {
                MyHPTF.SetActive(false);
            }
            // Mirror of SetTransformRobot: robot parts are shown at once and car parts 0.1 s later
            // by ShowCar, and entering TransformCar sets BeTransformCarAni, which locks SetState.
            SetState(StateEnum.TransformCar);
            for (int i = 0; i < aniRobotTFs.Length; i++)
            {
                aniRobotTFs[i].gameObject.SetActive(true);
            }
            StartCoroutine(ShowCar());
            if (TransformRobotAni != null)
            {
                TransformRobotAni.gameObject.SetActive(true);
            }
            if (Data.self.curPlayerI == 3)
            {
                MyTFBody.DOScale(new Vector3(isLookRight ? initScale_Car.x : -initScale_Car.x, initScale_Car.y, initScale_Car.z), 0.5f);
            }
            if (SoundEffectMgr.self.E_TransformRobot != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);
            }
            if (shadowTF != null)
            {
                shadowTF.gameObject.SetActive(false);
            }
        }
        else
        {
            WDebug.WLog("机甲变为车结束设置车显示模型");
            IsDisControl = false;
            SetState(StateEnum.Move);
            for (int i = 0; i < aniRobotTFs.Length; i++)
            {
                aniRobotTFs[i].gameObject.SetActive(beStart);
            }
            for (int i = 0; i < aniCarTFs.Length; i++)
            {
                aniCarTFs[i].gameObject.SetActive(!beStart);
            }
        }
        Data.self.SetEnemyTarget();
    }
    IEnumerator ShowRobot()
    {
        // Delayed by 0.1 s so the robot parts appear after the transform animation has begun.
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < aniRobotTFs.Length; i++)
        {
            aniRobotTFs[i].gameObject.SetActive(true);
        }
    }
    IEnumerator ShowCar()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < aniCarTFs.Length; i++)
        {
            aniCarTFs[i].gameObject.SetActive(true);
        }
    }
    public void SetBodyScale(Vector3 scale) {
        MyTFBody.localScale = scale;
    }
    public void StartEndlessModePosCalculation() {
        // Stores the current z as the starting point; GetPlayerMoveDis returns the z distance
        // travelled since this call.
        EndLessModeMgr.Instance.curPlayerDis = transform.position.z;
    }
    public float GetPlayerMoveDis() {
        return transform.position.z - EndLessModeMgr.Instance.curPlayerDis;
    }

    /// <summary>
    /// 播放试用角色的音效
    /// </summary>
    public void SetTryAudioClip()
    {
        // Only player index 4 has a trial voice line: three clips at 0, 1.4 and 2.5 s.
        if (Data.self.curPlayerI == 4)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Try);
            Tool.SetCoroutine(this, delegate ()
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Hand);
            }, 1.4f);
            Tool.SetCoroutine(this, delegate ()
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Foot);
            }, 2.5f);
        }
    }
    public void SetAboutPlane(bool isEnter, ElevatorMove move)
    {
        // Entering parents the player to the platform and turns off gravity; Update also zeroes
        // velocity while isOnPlane is set. Leaving zeroes velocity, restores gravity and
        // unparents, but keeps the elevatorMove reference.
        if (isEnter)
        {
            isOnPlane = true;
            thisRigidbody.useGravity = false;
            myTF.SetParent(move.myTF);
            elevatorMove = move;            
        }
        else
        {
            thisRigidbody.velocity = Vector3.zero;
            isOnPlane = false;
            thisRigidbody.useGravity = true;
            myTF.SetParent(null);
        }
    }
    /// <summary>
    /// 设置发射枪的灯光
    /// </summary>
    public void SetGunLight(bool isOpen) {
    }
}
