/*
 * Drives an enemy that can be enabled many times, on top of Biont. Awake caches components and the
 * animator's starting pose; OnEnable resets health, facing and colliders and registers the enemy
 * in Data.self's sky or ground list; OnDisable reverses that registration and the attack-enemy
 * count. SpawnInit runs after enabling and sets the walk type, attack index, awake flag and an
 * optional DOTween path. SetReceiveAttack shows the hurt number, applies a status effect,
 * subtracts health and sends the enemy to GoToDead or BubbleDead. Every animation request goes
 * through SetState's filters before SetAnimParam writes the Animator parameters, and subclasses
 * hook in through the Sub* virtual methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Enemy : Biont
{
	/// <summary>
	/// SetAnimParam writes the integer value of each member into the Animator's StateI parameter,
	/// so reordering or inserting members changes which animator transition fires.
	/// </summary>
	public enum StateEnum//动画播放状态
	{
		Non,
		Idle,
		Walk,
		Attack,
		Skill,
		Special,
		Down,			//被击倒
		Up,				//击倒中
		Dizzy,			//眩晕
		FlyAway,		//击飞
		Hurt,			//受伤
		Dead,			//死亡
		Enter,			//开始传送
		LandUp,			//上浮手
		Born,			//出生
		FlyDown,		//下落
		Land,			//落地
		ShieldMove,
		ShieldIdle,
		ShieldBreak,
		ShieldDoublt,
		MoveAttack,
		Laugh,
		Explode,
		Dash,
		Roar,
		Provocation,
		DownPre,
		ShowRobotPre,
		Adsorption,
        BubbleControl,
        BubbleDown,
        ComeIdle,
        MoveToAttack,
        Back,
    }
	/// <summary>
	/// One step of the StartDead sequence: spawn EffectObj at effectPointTF, or at the body center
	/// when it is null, optionally play a sound and shake the camera, then wait EffectCD seconds.
	/// </summary>
	[Serializable]
	public class DeadClass
	{
		public GameObject EffectObj;
        public AudioClip effectAC;
		public float EffectCD;
		public Transform effectPointTF;
        public bool isShakeCamera;
	}
    public DeadClass[] _Dead;		//死亡效果

    [CNName("死亡掉落")]
    public AddRewardObj addRewardObj;

    [CNName("血条相关")]
    public ShowHpBar myShowHpBar;

    [Header("身上的特效")]
    public GameObject[] objInBodys;

    [CNName("怪物激活距离")]
    public float detectionRadius = 50;          //防止怪物不傻站着硬等感
    /// <summary>
    /// Sampling interval for CheckEnemyLevitateDown, which resets it to 0.2 after each sample that
    /// shows movement.
    /// </summary>
    private float recordDownPosTime = 0.2f;
    private Vector3 recordDownPos = Vector3.zero;

    //**********************************************************************************************
    [CNName("是否是飞行怪物")]
    public bool isFlyEnmey;								//是否是飞行怪物

    [System.NonSerialized]
	public float bodyRadius;							//身体半径

	/// <summary>
	/// OnEnable computes maxHp as baseBlood + bloodAdd * chapter level; with 100, 20 and level 3
	/// that gives 160.
	/// </summary>
	[CNName("基础血量")]
    public int baseBlood;								//血量

	[CNName("血量加成")]
    public int bloodAdd;								//血量加成

	/// <summary>
	/// GetDamage scales this in the same way: attackHurtval + attackAdd * chapter level.
	/// </summary>
	[CNName("攻击力")]
	public int attackHurtval;							//伤害数值
	[CNName("攻击力增加值")]
	public int attackAdd;								//伤害数值

    [CNName("攻击类型")]
    public HurtType attackType;							//攻击类型

	[CNName("眩晕时间")]
    public float attackDizzyTime;						//眩晕时间

    [CNName("眩晕特效")]
    public Transform DizzyEffect;						//眩晕特效

    [CNName("死亡音效")]
    public AudioClip DeadAudioClip;						//死亡音效

    [System.NonSerialized]
    public Rigidbody myRigidbody;						//刚体
	[CNName("当前动画状态")]
    public StateEnum curStateType;						//状态
	[CNName("移动速度")]
    public float MoveSpeed;								//移动速度
	[CNName("攻击距离")]
    public float canAttackDis;							//攻击距离
	/// <summary>
	/// GetAttackI sets this to the chosen skill's skillCd, and updateBuff counts it down while it
	/// is not negative.
	/// </summary>
	[System.NonSerialized]
	public float oldAttackCD;

	[CNName("受击后退受力")]
    public int addforce;								//受到攻击的时候的力度

	[CNName("被攻击点位置")]
    public Transform shoottarpos;						//射击目标点
	[CNName("受伤闪红")]
    public TurnRed turnRed;
	[CNName("冰冻贴图相关")]
	public SetFrozen frozen;
	[CNName("受伤的一些显示特效之类")]
	public AnimatorEvent hurtEvent;

	/// <summary>
	/// Awake computes this once from the local capsule center times the x scale only, and Update
	/// adds it to the position to get bodyCenterV3.
	/// </summary>
	[System.NonSerialized]
	protected Vector3 capsuleColliderCenterV3;
	protected float aniSpeed;

	/// <summary>
	/// Timer for stun, freeze and immobilize. updateBuff calls FinishBuff once Time.time -
	/// buffStartTime reaches buffTime.
	/// </summary>
	protected float buffTime;
	protected float buffStartTime;
	protected bool isBuffing;

	[System.NonSerialized]
    public SkinnedMeshRenderer bodyskin;

	[CNName("是否不需要攻击")]
    public bool isDontAttack;

	[CNName("新加怪物的攻击间隔")]
	public float newAttackCD;

	[CNName("当前怪物死亡动画的数量")]
	public int curEnemyDeadAniCount;

	/// <summary>
	/// SetAnimParam writes this to the IdleI parameter when the enemy enters ComeIdle.
	/// </summary>
	[System.NonSerialized]
	public int comeIdleI;
	/// <summary>
	/// SetAnimParam writes this to the float WalkI parameter when the enemy enters Walk.
	/// </summary>
	[System.NonSerialized]
    public float walkType;	//0:直线行走；1：圆形行走；2：绕8行走；3：直线行走但不朝向移动方向；4：原地转动
	[System.NonSerialized]
    public bool isNeedWalkPath;
	bool isSetHp;
	bool isFaceRight;
	/// <summary>
	/// While this is true, SetState rejects every state except Dead. Stun, freeze and immobilize
	/// set it; FinishBuff, EnemyDead and BubbleDead clear it.
	/// </summary>
	protected bool isStandBy;
	[System.NonSerialized]
    public Vector3 bornPoint;                           //出生时的坐标
    
    [CNName("宽度")]
    public float bodyWidth;

    [Header("普通技能")]
    public NormalSkill[] attacks;                       //攻击招式
    //**********************************************************************************************
    [System.NonSerialized]
    public int curAttackI;
	[System.NonSerialized]
	public Vector3 initScale;
	/// <summary>
	/// When true, facing is mirrored by negating the animator's y euler angle instead of its x
	/// scale.
	/// </summary>
	[System.NonSerialized]
	public bool isMonster7;
    [System.NonSerialized]
    public Vector3 initAngle;
    /// <summary>
    /// When true, OnEnable skips the x-scale flip for a left-facing spawn.
    /// </summary>
    [System.NonSerialized]
    public bool isMonster2;
	[System.NonSerialized]
	public BoxCollider thisBoxCollider;
	[System.NonSerialized]
	public Tornado tornado;

	[CNName("泡泡组件")]
	public GameObject bubble;
	[System.NonSerialized]
	public bool inBubble;

	[System.NonSerialized]
	public Tween moveTween;
    /// <summary>
    /// Set from isSetDeadLine on a killing hit. If true, EnemyDead spawns a random DeadLine and
    /// StartDead leaves the object active.
    /// </summary>
    [System.NonSerialized]
    public bool isHaveDeadLine;
    [System.NonSerialized]
    public Quaternion lookQua;

    [CNName("出场音效")]
    public AudioClip comeAC;            

    /// <summary>
    /// Also caches the result in isFaceRight. With isNeedRotate, right means the forward vector has
    /// a positive z component; otherwise it means this enemy's z is less than the player's, e.g. z
    /// 3 against the player's z 8 counts as right.
    /// </summary>
    public bool IsFaceRight
	{
		get{
            isFaceRight= isNeedRotate? Vector3.Dot(myTF.forward, Vector3.forward) > 0 : myTF.position.z < Player.self.myTF.position.z;
			return isFaceRight;
		}
	}


	/// <summary>
	/// Stores initScale and initAngle as the unmirrored pose that every later facing flip restores
	/// or mirrors.
	/// </summary>
	void Awake()
	{

        myAnimator = this.GetComponentInChildren<Animator>();
        myTF = transform;

        initScale = myAnimator.transform.localScale;

		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		thisBoxCollider = GetComponent<BoxCollider>();
		bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;
		myRigidbody = GetComponent<Rigidbody>();

		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
		myTFWidth = bodyWidth;
		aniSpeed = myAnimator.speed;

		isMonster7 = false;
		isMonster2 = false;

        initAngle = myAnimator.transform.localEulerAngles;
        SubAwake();
   
	}

	protected virtual void SubAwake()
	{
	}

    void OnEnable()
    {
		maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
		curHp = maxHp;

        bornPoint = myTF.position;
        // bornPoint keeps the spawn position, and the enemy itself is lifted 0.5 above it.
        myTF.position = bornPoint + new Vector3(0, 0.5f, 0); 
        myRigidbody.isKinematic = false;
		if(thisBoxCollider != null)
		    thisBoxCollider.enabled = true;
		thisCapsuleCollider.enabled = true;

        myAnimator.transform.localEulerAngles = initAngle;

        // The target must be set first, because the rotation below and IsFaceRight read
        // attackTargetObj.
        SetAttackTarget();
		//出生朝向
        if (isBoss)
            myTF.rotation = Quaternion.LookRotation(!Data.self.isPlayerTrunX ? Vector3.back : Vector3.right);
        else if (attackTargetObj && isNeedRotate)
            myTF.rotation = Quaternion.LookRotation(new Vector3(0f, 0f, attackTargetObj.myTF.position.z - myTF.position.z));


        if (!IsFaceRight)
        {
            if (isMonster7)
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
            else if (!isMonster2)
                myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
        }
        else
        {
            if (isMonster7)
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, initAngle.y, initAngle.z);
            else
                myAnimator.transform.localScale = new Vector3(initScale.x, initScale.y, initScale.z);
        }
		
		
        isDead = false;
		BeTrackered = false;
        isHaveDeadLine = false;

		if(turnRed)
			turnRed.SetTurnInit();

		if (frozen)
			frozen.SetTurnInit();

		curDebuffType = HurtType.NON;		
        if (!Data.self.isDirectStart)
            myShowHpBar.OnInit(this, maxHp);

		for(int i = 0; i<objInBodys.Length; i++)
		{
			objInBodys[i].SetActive(false);
		}

        SubOnEnable();

        // The Contains check keeps the list free of duplicates, and curAttakEnemyNum grows for
        // non-bosses only when the enemy is newly added.
        if (isFlyEnmey)
        {
            if (!Data.self.curSkyEnemyBionts.Contains(this))
            {
                if (!isBoss)
                    Data.self.curAttakEnemyNum++;
                Data.self.curSkyEnemyBionts.Add(this);
            }
        }
        else
        {
            if (!Data.self.curGroundEnemyBionts.Contains(this))
            {
                Data.self.curGroundEnemyBionts.Add(this);
                if (!isBoss)
                    Data.self.curAttakEnemyNum++;
            }

        }
        myTF.localScale = Vector3.one;
		inBubble = false;
		if(bubble)
			bubble.SetActive(false);

        if (comeAC)
            SoundEffectMgr.self.SetPlayEffectAC(comeAC);
        if (shadowTF)
            shadowTF.gameObject.SetActive(true);
    }


	protected virtual void SubOnEnable()
	{
	}
    //是否直接设置状态 怪物行走方式 活的时候设置移动路径 0:直线行走；1：圆形行走；2：绕8行走；3：直线行走但不朝向移动方向；4：原地转动 攻击术式修改 设置怪物攻击距离 设置怪物攻击术式
    public void SpawnInit(bool isComeIdle, IdleType idleType, float walkType = 0, bool haveWalkPath = false, WalkCon walkCon = null, int attackType = 0, float attackDis = 0f, int setHpCount = 0)
    {
		canAttackDis = attackDis == 0f ? canAttackDis : attackDis;		//设置怪物距离
		curAttackI = attackType;
		isAwake = walkCon != null? (isComeIdle || walkCon.isNotAwake? false : true): (isComeIdle? false : true);
		this.walkType = walkType;			//怪物行走类型
		isNeedWalkPath = haveWalkPath;
		isSetHp = setHpCount == 0? false : true;
		if(isSetHp)
			curHp = setHpCount;

		if (isComeIdle)
		{
			comeIdleI = (int)idleType;
			SetState(Enemy.StateEnum.ComeIdle);
		}
		else
		{
			SetComeState();
		}

        if (haveWalkPath)
        {
            // haveWalkPath requires a walkCon. The body is kinematic while the tween drives it,
            // and OnComplete restores physics, ends the path flag and wakes an enemy that was
            // marked not awake.
            myRigidbody.isKinematic = true;
			transform.DOPath(walkCon.walkPath.pointPath, walkCon.walkTime, PathType.Linear).SetEase(Ease.Linear).SetLookAt(walkCon.walkExactValue).OnComplete(() => { isNeedWalkPath = false; if(walkCon.isNotAwake) isAwake = true;  myRigidbody.isKinematic = false; });
        }
    }

	/// <summary>
	/// Plays Idle directly and sets curStateType without writing StateI or passing through
	/// SetState's filters.
	/// </summary>
	public virtual void SetComeState()
	{
		myAnimator.Play("Idle", -1, 0f);
		curStateType = StateEnum.Idle;
	}


    void OnDisable()
    {
		// Marking the enemy dead makes SetState ignore any further request except Dead.
		isDead = true;
        if (shadowTF)
            shadowTF.gameObject.SetActive(false);
        if (DizzyEffect)
			DizzyEffect.gameObject.SetActive(false);
        if (!Data.self.isDirectStart)
            myShowHpBar.SetDispose();
        if (!isBoss)
            Data.self.curAttakEnemyNum--;
        // A levitating enemy stays in its list here, but CheckClearPool removes dead enemies every
        // frame.
        if (!isNeedLevitate)
        {
            if (isFlyEnmey)
                Data.self.curSkyEnemyBionts.Remove(this);
            else
                Data.self.curGroundEnemyBionts.Remove(this);
        }
        if(parentCreate)
		    parentCreate.RemoveBiontCreated(this);

		ChapterMgr.self.SetEnemyComboNum();
		SubDisable();

		if(moveTween!=null)
        {
			moveTween.Kill();
			moveTween = null;
        }
    }

	protected virtual void SubDisable()
	{
	}

    void Update()
    {

		if (Data.self.isGameWin)
			gameObject.SetActive(false);

        // Read before SubUpdate so that GetIsCanUpdate sees this frame's animator state.
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		if(myTF)
			bodyCenterV3 = myTF.position + capsuleColliderCenterV3;

		updateBloodBar();
		updateBuff();
		TurnBody();
		SubUpdate();
        CheckEnemyLevitateDown();
        CheckClearPool();
    }

	protected virtual void SubUpdate()
	{
	}

    //生成掉落的瓦片
	protected void SetSpawnCoin()
	{
		addRewardObj.SetAddRewardObj(myTF);
	}

	public void SetTurnRed()
	{
		if (turnRed)
			turnRed.SetTurnRed();
	}

	public void SetTurnFrozen()
	{
		if (frozen)
			frozen.SetTurnFrozen();

	}

	protected virtual void setDead()
	{
		
	}

	//随机怪物死亡散件逻辑
	public void ShowDead()
	{
        // While levitating, the death sequence waits until CheckEnemyLevitateDown sees the body
        // stop.
        if (!isNeedLevitate)
            StartCoroutine(StartDead());
    }
    //死亡散件
	protected virtual IEnumerator StartDead()	//死掉时显示的东西
	{
		for (int i = 0; i < _Dead.Length; i++)
		{
			Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity, null, true);
            if (_Dead[i].effectAC != null)
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            if (_Dead[i].isShakeCamera)
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);


			yield return new WaitForSeconds(_Dead[i].EffectCD);
		}
		if(!isHaveDeadLine)
            gameObject.SetActive(false);
    }

    //设置怪物状态
	public void SetState(StateEnum state)//设置状态
	{
        // The filters run in order: a dead enemy accepts only Dead; a dizzy enemy accepts only
        // Dead, Dizzy or Idle; stand-by blocks everything but Dead. A stunned enemy hit with
        // HardHurt therefore stays Dizzy.
        if (isDead && state != StateEnum.Dead)
			return;

		switch (curStateType)
		{
			case StateEnum.Dizzy://如果受到攻击时怪物时眩晕的状态，不会改变状态
				if (state != StateEnum.Dead && state != StateEnum.Dizzy && state != StateEnum.Idle) {
					return;
				}
			break;
			// Whenever the current state is Attack, the next attack index and its cooldown are
			// picked before any new state is set, even another Attack.
			case StateEnum.Attack:
				GetAttackI();
			break;
		}
		
		
		if (isStandBy && state != StateEnum.Dead)
			return;
		
		SetAnimParam(state);
	}

    //设置怪物动作状态形态动作相关
	public void SetAnimParam(StateEnum stateEnum)//设置动画条件
	{
		switch (stateEnum)
		{
            case StateEnum.Dead:
                EnemyDead();
                break;
			case StateEnum.Attack:
				myAnimator.SetInteger("AttackI", curAttackI);
			break;
			case StateEnum.ComeIdle:
				myAnimator.SetInteger("IdleI", comeIdleI);
			break;
			case StateEnum.Walk:
				myAnimator.SetFloat("WalkI", walkType);
			break;
		}
		myAnimator.SetInteger("StateI", (int)stateEnum);
		curStateType = stateEnum;
	}

	//怪物死亡设置状态相关等等
	void EnemyDead()
	{
        // Kills this transform's tweens without completing them, so a walk path's OnComplete does
        // not run.
        transform.DOKill(false);
		if (isStandBy)
			isStandBy = false;
		if (!Data.self.isDirectStart)
			myShowHpBar.SetDispose();
		SetSpawnCoin();
        if (shadowTF)
            shadowTF.gameObject.SetActive(false);
        if (isHaveDeadLine)
        {
            int deadLineI = UnityEngine.Random.Range(0, Data.self.deadLines.Length);
            GameObject tempObj = Data.self.objectPool.SetSpawn(Data.self.deadLines[deadLineI], myTF.position, Quaternion.identity, null, true);
            tempObj.GetComponent<DeadLine>().SetDeadMove(this);
        }
        if (DeadAudioClip)
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        SpecialDealDeadAni(transform.name);
    }
    private void SpecialDealDeadAni(string enemyName)
    {
        // Unity's integer Range excludes the max, so with 4 death animations deadIndex is 0 to 3;
        // a count of 0 yields 0.
        int deadIndex = UnityEngine.Random.Range(0, curEnemyDeadAniCount);
		//如果是标记怪物 前空翻有移动
        if (enemyName.Contains("Monster_em_JuQiZiShiBing") || enemyName.Contains("Monster_em_qiqiu_Huangjiaweidui")) {
            // For these two enemy types, death animation 3 also moves the body 30 units along +z
            // over one second.
            if (deadIndex == 3)
            {
                transform.DOMoveZ(transform.position.z + 30, 1);
            }
        }
        myAnimator.SetFloat("DeadI", deadIndex);
    }
	protected void updateBuff()
	{
        if (isBuffing)
		{
			// A stun of 2 s started at time 10 ends on the first Update at or after time 12.
			if (Time.time - buffStartTime >= buffTime)
			{
				FinishBuff();
			}			
		}

		if (oldAttackCD >= 0)
		{
			oldAttackCD -= Tool.deltaTime;
		}
    }


	void FinishBuff()
	{
        // Stand-by must be cleared before SetState(Idle), or SetState would reject the Idle
        // request.
        isStandBy = false;
        isBuffing = false;
		buffStartTime = 0;


        if (!isDead && curStateType == StateEnum.Dizzy)
        {
            SetState(StateEnum.Idle);
       if (DizzyEffect)
            DizzyEffect.gameObject.SetActive(false);
        }

		if (curDebuffType == HurtType.Forzen && frozen)
			frozen.SetTurnInit();
		// Re-enables the animator that freeze and immobilize turned off.
		myAnimator.enabled = true;
		curDebuffType = HurtType.NON;
	}

    //更新血条相关
	protected void updateBloodBar()
	{
        if (!Data.self.isDirectStart)
            myShowHpBar.UpdateBloodBar();
	}
	//设置怪物频闪一类
	protected virtual void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
	{
        // No new effect applies during Up, Adsorption or BubbleControl, or while any debuff is
        // active.
        if (curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption || curDebuffType != HurtType.NON || curStateType == StateEnum.BubbleControl)
            return;
		switch (hurtType)
		{
			case HurtType.Red:
				SetTurnRed();
			break;
			case HurtType.HardHurt:
				SetState(StateEnum.Hurt);
			break;
			case HurtType.Stun:
					if (!isStandBy || curDebuffType == hurtType )
					{
						// Dizzy is requested before isStandBy is set, because stand-by would block
						// it.
						SetState(StateEnum.Dizzy);
						buffTime = debuffTm;
						buffStartTime = Time.time;
						isBuffing = true;
						isStandBy = true;
					curDebuffType = hurtType;

					if (DizzyEffect)
						DizzyEffect.gameObject.SetActive(true);
					}
            break;
			case HurtType.Forzen:
                    if (!isStandBy || curDebuffType == hurtType)
                    {
						buffTime = debuffTm;
						buffStartTime = Time.time;
						isBuffing = true;
						isStandBy = true;
						curDebuffType = hurtType;
						myAnimator.enabled = false;

						SetTurnFrozen();
					}
			break;
            case HurtType.Immobilize:
                    if (!isStandBy || curDebuffType == hurtType)
                    {
                        buffTime = debuffTm;
                        buffStartTime = Time.time;
                        isBuffing = true;
                        isStandBy = true;
                        curDebuffType = hurtType;
                        myAnimator.enabled = false;
                    }
            break;
            case HurtType.Down:
					if (curStateType != StateEnum.Down && !isStandBy)
						SetState(StateEnum.Down);
			break;
			case HurtType.FlyAway:
					if (curStateType != StateEnum.FlyAway && !isStandBy)
					{
						SetState(StateEnum.FlyAway);
						if(!IsFaceRight)
						{
							// Pushes away from the facing side with an impulse of 10 * addforce,
							// e.g. 50 for addforce 5.
							myRigidbody.AddForce(10 * addforce * Vector3.forward, ForceMode.Impulse);
						}else
                        {
							myRigidbody.AddForce(10 * addforce * Vector3.back, ForceMode.Impulse);
						}
                    }
            break;
		}
	}

	protected virtual bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
	{
		return true;
	}

	//怪物受到攻击 包含血量改变 //被击飞状态相关怪物状态效果等等
	public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)//攻击力，受力，状态，状态时间
	{
		// Only attack, force and isCrit are passed, so overrides receive the default hurtType and
		// debuffTm.
		if (!IsCanReceiveAttack(attack, force, isCrit))
			return;


		// A value of 9999 or more skips the on-camera check and the hurt number.
		if (isDead || (!GetBeInCamera() && attack < 9999) || BeInvincible || (curStateType == StateEnum.BubbleDown) || !isAwake)
			return;

		if (attack < 9999)
		{
		    float tDx = 2;
            float tDz = 2;
            // The number appears up to 2 units off the body center in y and z, then shifted by
            // shoottarpos's local position.
            Vector3 hurtPos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-tDx, tDx),
                bodyCenterV3.z + UnityEngine.Random.Range(-tDz, tDz)) + (shoottarpos ? shoottarpos.localPosition : Vector3.zero);
            if (!Data.self.isDirectStart)
            {
                if (!isCrit)
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, hurtPos, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
                else
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, hurtPos, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
            }
        }

		SetHurtTypeBuff(hurtType, force, debuffTm);//频闪，自产自销机制

		// Once health is negative, hits still apply effects but no longer subtract health.
		if (curHp < 0) return;

        curHp -= attack;
        if (!Data.self.isDirectStart)
            myShowHpBar.ChangeBloodBar();
		// While adsorbed, health drops but death is not processed.
		if (curStateType == StateEnum.Adsorption)
			return;
        if (curHp <= 0)
        {
			if(inBubble)
            {
				BubbleDead();
				return;
			}
            //怪物死掉击飞速度与倒地的设置
			isHaveDeadLine = isSetDeadLine;
			if (!isNeedLevitate)
			{
				// Unless the enemy is levitating, physics and colliders switch off so the corpse
				// no longer moves or takes hits.
				myRigidbody.isKinematic = true;
				thisCapsuleCollider.enabled = false;
				if(thisBoxCollider!=null)
				    thisBoxCollider.enabled = false;
			}

			GoToDead();
        }
	}

	//泡泡攻击逻辑
	public void SetBubbleDown()
	{
		if(inBubble)
        {
			inBubble = false;
			if(bubble)
				bubble.SetActive(false);

			SetState(StateEnum.BubbleDown);
		}
	}
	/// <summary>
	/// Has its own death path: no EnemyDead, so no reward and no Dead animation state. It removes
	/// the enemy only from the sky list and then starts ShowDead.
	/// </summary>
	void BubbleDead()
	{
		inBubble = false;
        if (isDead)
            return;

		isDead = true;
		if(bubble)
			bubble.SetActive(false);

		if (isStandBy)
			isStandBy = false;
		if (!Data.self.isDirectStart)
			myShowHpBar.SetDispose();
        if (shadowTF)
            shadowTF.gameObject.SetActive(false);
        if (DeadAudioClip)
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        if (Data.self.curSkyEnemyBionts.Contains(this))
            Data.self.curSkyEnemyBionts.Remove(this);
        ShowDead();
    }

	public void GoToDead()	//判定死亡
	{
        // The guard prevents a second death. isDead is set before SetState(Dead), which still
        // accepts Dead.
        if (isDead)
            return;
		isDead = true;
        FinishBuff();
		SetState(StateEnum.Dead);
	}


	//计算怪物的最终攻击力（难度系数）
	public override int GetDamage()
	{
		int damageval = attackHurtval + attackAdd * Data.self.GetChapterLv();//包含了难度参数
		return damageval;
	}

	public void TurnBody()
	{
        // Only in attack mode with Meet creation. Flips only when facing disagrees with the
        // target's z side, so most frames write nothing.
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Meet)
        {
            if (attackTargetObj == null || isDead)
                return;
            if (attackTargetObj.myTF.position.z - myTF.position.z <= 0)
            {
                if (IsFaceRight)
                {
                    myTF.rotation = Quaternion.LookRotation(Vector3.back);
                    if (isMonster7)
                        myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
                    else
                        myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
                }
            }
            else if (!IsFaceRight)
            {
                myTF.rotation = Quaternion.LookRotation(Vector3.forward);
                if (isMonster7)
                    myAnimator.transform.localEulerAngles = initAngle;
                else
                    myAnimator.transform.localScale = initScale;
            }
        }
	}

	//计算怪物当前使用的攻击状态
	public virtual void GetAttackI()
	{
		// With an empty attacks array, curAttackI and the cooldown keep their previous values.
		if (attacks.Length > 0)
		{
			curAttackI = UnityEngine.Random.Range(0, attacks.Length);
			oldAttackCD = attacks[curAttackI].skillCd;
		}
	}

	public override bool GetIsCanUpdate()
	{
        // True only while in Attack and layer 0 plays the matching state, e.g. "Attack2" for index
        // 2.
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }

	public virtual	bool GetIsCanBeAdsorption(Tornado tornado)
	{

		// On success the enemy enters Adsorption and keeps the tornado until SetOverAdsorption
		// releases it.
		if(curHp > 0 &&  curStateType != StateEnum.Dead && GetBeInCamera() && !BeInvincible && curDebuffType == HurtType.NON && curStateType != StateEnum.Adsorption && curStateType != StateEnum.BubbleDown && curStateType != StateEnum.BubbleControl && isAwake)
        {
			SetState(StateEnum.Adsorption);
			this.tornado = tornado;
			return true;
        }


		return false;
	}

	public void SetOverAdsorption()
	{
		// Snaps to the player's x and faces the player along z, mirroring only when the result
		// faces left.
		Vector3 bodyPos = myTF.position;
		bodyPos.x = Player.self.myTF.position.x;
		myTF.position = bodyPos;

		myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Player.self.myTF.position.z - myTF.position.z));
		if (!IsFaceRight)
		{
			if (isMonster7)
				myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
			else
				myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
		}

		SetState(StateEnum.Hurt);
		tornado = null;
	}

	public virtual bool CreateBubble()
    {
        // Requires bubble to be assigned. On success the enemy becomes invincible and gravity-free
        // in BubbleControl.
        if (curHp > 0 && curStateType != StateEnum.Adsorption && curStateType != StateEnum.Dead && GetBeInCamera() && !BeInvincible && curDebuffType == HurtType.NON && !inBubble 
			&& curStateType != StateEnum.BubbleDown && isAwake && !isBoss)
        {
			bubble.SetActive(true);
			BeInvincible = true;
			myRigidbody.useGravity = false;

            FollowC.self.ResetExistEnemy(this);
			SetState(StateEnum.BubbleControl);
			
			return true;
		}

		return false;
	}

    
    //怪物浮空后会继续下落，直到速度为0 原先掉落
    void CheckEnemyLevitateDown()
    {
        if (isNeedLevitate && isDead)
        {
            recordDownPosTime -= Time.deltaTime;
            if (recordDownPosTime <= 0)
            {
                // Unity's approximate Vector3 equality between two samples 0.2 s apart counts as
                // landed; the first sample compares against zero.
                if (recordDownPos == this.transform.position)
                {
                    isNeedLevitate = false;
                    WDebug.WLog("浮空下落完毕执行原先死亡逻辑");
                    StartCoroutine(StartDead());
                }
                else
                {
                    recordDownPos = this.transform.position;
                    recordDownPosTime = 0.2f;
                }
            }
        }
    }

    void CheckClearPool()
    {
        // List.Remove on an item that is not in the list does nothing, so repeating this every
        // frame is harmless.
        if (isDead)
        {
            if (isFlyEnmey)
                Data.self.curSkyEnemyBionts.Remove(this);
            else
                Data.self.curGroundEnemyBionts.Remove(this);
        }
    }

}
