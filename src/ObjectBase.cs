/*
 * Base component for enemies, bosses and goods. OnEnable resets flags, scales hp and attack by
 * chapter level, starts the enemy hp bar and picks FollowC as the attack target. Update runs
 * subclass logic and the forward acceleration. OnDisable disposes the hp bar and, for enemies and
 * bosses, calls FlyEnemyWaveCreat.RemoveFlyEnemy. Subclasses hook in through OnInit, UpdateLogic,
 * OnDispose, SubSetAnim and GetIsCanDoubleSpeed.
 */
using UnityEngine;
using KV;
using System;

[Serializable]
public class ObjectBase : Biont
{

	public ObjectEnum objEnum;
	[NonSerialized]
	public Rigidbody myRigidbody;	
	/// <summary>
	/// Computed once in Awake, then added to the position each Update to give bodyCenterV3.
	/// </summary>
	[NonSerialized]
	public Vector3 capsuleColliderCenterV3;//碰撞器的center

	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public int baseHp;
	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public int baseHpAdd;
	public int baseAttack;
	public int baseAttackAdd;
	
	protected int attackDamage;

	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public ShowHpBar myShowHpBar;
	
	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public AudioClip ComeInAudioClip;
	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public AudioClip HurtAudioClip;
	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public AudioClip DeadAudioClip;
	
	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public AnimatorEvent deadEvent;
	
	[NonSerialized]
	public MovePathControl movePathControl;
	[NonSerialized]
	public float distanceCamera;
	[VisibilityWithEnumAttribute("objEnum",false,(int)ObjectEnum.OBJ_Boss)]
	public StateEnum curStateType;

	[NonSerialized]
	public int curAttackI;//当前动画I
	[NonSerialized]
	public int curHappyI;
	[NonSerialized]
	public int curStartI;

	public float accelerateSpeed = 20;//加速
	protected bool isAccelerate;
	
	public enum StateEnum
	{
		None,
		Idle,
		SpecialIdle,
		Move,
		Hurt,
		Dead,
		Dialog,
		Transform,
		Provocation,
		LandGas,
		LandSky,
		SkyIdle,
		SkyGas,
		Escape,
		SkyMove,
		Attack, 
		Happy,
		FlyMoveIn,
		DeadReady,
		AttackStart,
		AttackEnd,
		Down,
		UnNormalLeft,
		UnNormalRight,
		UnNormalUnder,
	}

	void Awake()
	{

		myTF = transform;
		myRigidbody = GetComponent<Rigidbody>();		
		myAnimator = myTF.GetComponentInChildren<Animator>();
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		movePathControl = GetComponent<MovePathControl>();

		// The x scale is applied to all three axes of the center, so center (0,1,0) at scale 2
		// gives (0,2,0).
		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
	}
	
	void OnEnable()
	{
		BeTrackered = false;
		isAccelerate = false;

		isAwake = true;
		// Hp and attack grow linearly with chapter level: baseHp 100 and baseHpAdd 20 at level 3
		// give a maxHp of 160, and curHp is refilled to that value.
		if(objEnum != default(ObjectEnum) || objEnum ==  ObjectEnum.OBJ_Goods)
		{
			maxHp = baseHp +baseHpAdd*Data.self.GetChapterLv();
			curHp = maxHp;
			attackDamage = baseAttack + baseAttackAdd*Data.self.GetChapterLv();
		}
		// The hp bar is started only for enemies, and it is skipped when isDirectStart is set.
		if(objEnum == ObjectEnum.OBJ_Enemy && !Data.self.isDirectStart)
		{
			myShowHpBar.OnInit(this,maxHp);	
		}
		
		if(ComeInAudioClip)
			SoundEffectMgr.self.SetPlayEffectAC(ComeInAudioClip);
		
		isDead = false;

		distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
		
		if(deadEvent)	
			deadEvent.gameObject.SetActive(false);

		// SetAttackTarget runs before OnInit, so subclasses see the target already chosen.
		SetAttackTarget();
		
		OnInit();
		
	}

	protected virtual void OnInit()
	{
		
	}
	void OnDisable()
	{
		if(deadEvent)	
			deadEvent.gameObject.SetActive(false);
		
		if(!Data.self.isDirectStart)
		{
			myShowHpBar.SetDispose();
		}
		OnDispose();
		
		if((objEnum == ObjectEnum.OBJ_Enemy || objEnum == ObjectEnum.OBJ_Boss) )
		{
			FlyEnemyWaveCreat.RemoveFlyEnemy(gameObject);
		}
		
		if(objEnum == ObjectEnum.OBJ_Enemy)
		{
			ChapterMgr.self.SetEnemyComboNum();
		}
	}

	protected virtual void OnDispose()
	{
		
	}
	
	void Update () 
	{
		// While the game is not running, Update deactivates the object, which also runs OnDisable.
		if(!Data.self.beGameRunning)
		{
			gameObject.SetActive(false);
			return;
		}
		if(myAnimator)
		{
			curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		}
		
		// bodyCenterV3 is refreshed before UpdateLogic, so subclass logic sees this frame's
		// position.
		bodyCenterV3 = myTF.position +capsuleColliderCenterV3;
		
		UpdateLogic();
		
		if(objEnum == ObjectEnum.OBJ_Enemy && !Data.self.isDirectStart)
		{
			myShowHpBar.UpdateBloodBar();		
		}
		if(isAccelerate)
		{
			myTF.Translate(myTF.forward * accelerateSpeed * Tool.deltaTime, Space.World);
		}
	
	}
	
	protected virtual void UpdateLogic()
	{
	}
	
	/// <summary>
	/// Adds num, which may be negative, to curHp and refreshes the bar. It does not clamp the value
	/// or start death.
	/// </summary>
	protected void UpdateHpNum(int num)
	{
		curHp += num;
		if(!Data.self.isDirectStart)
		{
			myShowHpBar.ChangeBloodBar();
		}
	}
	
	public virtual void SetDead()//死亡
	{
	}
	
	public void SetState(StateEnum state)//设置状态
	{
		SetAnimParam(state);
	}
	
	/// <summary>
	/// Writes the variant index for Attack, Happy and AttackStart, then StateI as the enum ordinal.
	/// Attack also replays "Attack" plus curAttackI from time 0, so curAttackI 1 restarts "Attack1"
	/// even when it is already playing.
	/// </summary>
	void SetAnimParam(StateEnum stateEnum)
	{
		switch(stateEnum)
		{
		case StateEnum.Attack:
			myAnimator.SetInteger("AttackI",curAttackI);
			myAnimator.Play("Attack"+curAttackI,-1,0);
			break;
		case StateEnum.Happy:
			myAnimator.SetInteger("HappyI",curHappyI);
			break;
		case StateEnum.AttackStart:
			myAnimator.SetInteger("StartI",curStartI);
			break;
		};
	
		myAnimator.SetInteger("StateI",(int)stateEnum);
		curStateType = stateEnum;

		SubSetAnim();
	}
	
	protected virtual void SubSetAnim(){}
	
	public override int GetCurStateType ()
	{
		return (int)curStateType;	
	}
	/// <summary>
	/// A subclass can refuse through GetIsCanDoubleSpeed. Otherwise path movement is stopped, the
	/// object faces world -z, and Update moves it forward at accelerateSpeed.
	/// </summary>
	public override void SetDoubleSpeed (float speedAdd)
	{		
		if(!GetIsCanDoubleSpeed())
		{
			return;
		}
		movePathControl.SetTargetDead();
		isAccelerate = true;

		myTF.rotation = Quaternion.LookRotation(Vector3.back);

	}

	protected virtual  bool GetIsCanDoubleSpeed(){ return true;}

	/// <summary>
	/// Picks the FollowC singleton while it exists and is alive, and otherwise clears the target.
	/// </summary>
	public override void SetAttackTarget ()//设置当前攻击目标
	{
		if(FollowC.self && !FollowC.self.isDead)
		{
			attackTargetObj = FollowC.self;
		}else
		{
			attackTargetObj = null;
		}
	}
}
