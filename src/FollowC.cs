/*
 * Drives a companion aircraft that follows the player, picks targets and switches attack states,
 * and in fly mode moves under touch or mouse drags. FindAttackTarget looks for the nearest valid
 * target by Z distance, going through sky enemies, ground enemies, destroyable objects and then
 * cages. EnterAttackState turns toward that target and chooses the next state. Every state change
 * goes through SetState, which runs exit actions for the state being left and then writes the new
 * state to the animator's "StateI" integer. In fly mode, Update turns drags into queued steps in
 * movePosList, which DoMoveTouch uses up at a rising speed and AdjustPostion keeps inside camera
 * limits. The plane also keeps HP loaded from save data, a timed damage-absorbing shield, a
 * periodic attract pulse, and virus buffs that slow its movement.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class FollowC : Biont {

    /// <summary>
    /// Assigned in Awake, so it points at the most recently woken instance; the touch-input code
    /// calls through it rather than through this.
    /// </summary>
    public static FollowC self;


    /// <summary>
    /// Each value is cast to int and sent to the animator as "StateI", so reordering or inserting
    /// members changes the numbers the animator controller receives.
    /// </summary>
    public enum StateEnum {
        None,
        Come,
        Stand,
        MoveToAttack,
        Follow,
        AwayEnemy,
        MoveToAnotherSide,
        AttackStay,
        Attack,
        Hurt,
        SpecialHurt,
        SpecialStand,
        Dead,
        MoveToPlayer,
        FlyShoot_In,
        FlyShoot_Ready,
        FlyShoot_Idle,
        FlyShoot_Attack,
        FlyShoot_Hurt,
        FlyShoot_Try,
        AccelerateReady,
        Accelerate,
        FlyShoot_Fly,
        Rotate,
        ToSky
    }

    [NonSerialized]
    public StateEnum curStateType;
    [CNName("当前飞机位置", false)]
    public int id;
    [CNName("距离主角Z轴的距离", false)]
    public int distanceWithHero;
    public int addDistanceWithHero;
    [CNName("距离主角高度", false)]
    public int standHightVal;
    [NonSerialized]
    public float moveTargetDis;
    public float BackMoveSpeed;
    public float MoveSpeed;
    public float ToAttackSpeed;
    [CNName("进场速度", false)]
    public float EnterSpeed;
    [CNName("进场位置", false)]
    public float EnterPosZ;
    [CNName("攻击距离", false)]
    public float CanAttackDis;
    [Range(0, 1)]
    public float HpWarningNum = 0.2f;
    [CNName("攻击视野", false)]
    public float FoundMonsterDis;
    [CNName("锁屏", false)]
    public float LockSceneDis;
    [NonSerialized]
    public bool isNeedToLockScene;




    public GameObject PlaneDeadBom;//爆炸特效
    [CNName("爆炸音效", false)]
    public AudioClip deadAudioClip;
    [CNName("技能音效", false)]
    public AudioClip skillTalkAudio;
    [CNName("重击音效", false)]
    public AudioClip greatHurtAudio;
    public float hurtAcCD;
    /// <summary>
    /// Cleared after a heavy-hurt sound plays and set back to true hurtAcCD seconds later, so that
    /// sound plays at most once per hurtAcCD.
    /// </summary>
    bool isCanPlayHurtAC = true;
    public AudioClip skillAudioClip;//开启技能时候的说话声
    [CNName("血条高度", false)]
    public float BloodBarHeight;//血条高度
    [NonSerialized]
    public GameObject MyHPTF;//自己的血条
    public float StartToFlyTime; //开始飞行的时间
    public float SpeFlyTime;//飞行开始时候的技能是否使用
    public float SpeStandTime;
    float lastToFlyTime;
    [NonSerialized]
    public bool isWaitIng = false;

    [NonSerialized]
    public bool isMoveBack;



    public FollowCNormalAttack normalAttack;

    [CNName("普通攻击间隔", false)]
    public float perShootTime;
    [CNName("特殊攻击发射条件", false)]
    public int ShootNumToMissile;
    public GameObject[] shootpoint;
	[NonSerialized]
	public float attackTm;


    int attackTimes;

    [CNName("飞机当前攻击的生物", false)]
    public Biont existShootBiont;

    [CNName("技能控制", false)]
    public FollowCSkill followCskill;
	[CNName("打开的技能", false)]
	public GameObject skillEffect;
	/// <summary>
	/// Seconds that DoControlSkill keeps the plane in stand-by and the player flagged as in a
	/// skill.
	/// </summary>
	public float ContrlSkillCanMoveTime;

    [Header("机身")]
    public GameObject[] bodies;

    /// <summary>
    /// Worked out again on every read and cached in isToLeft. With the player turned on X it tests
    /// the local right axis, otherwise the local forward axis, against world forward. Example: a Y
    /// rotation of 180 gives forward (0,0,-1), a dot product of -1, so the result is true.
    /// </summary>
    public bool IsToLeft {
        get {
            float isToPlayerLeft = Data.self.isPlayerTrunX? Vector3.Dot(myTF.right, Vector3.forward):Vector3.Dot(myTF.forward, Vector3.forward);
            isToLeft = isToPlayerLeft < 0;
            return isToLeft;
        }
    }
	bool isToLeft;
	bool isStandBy;
	/// <summary>
	/// While true, Update returns at once, so fly movement, the attract pulses and the shield
	/// countdown all stop. SetInit and DoControlSkill set it.
	/// </summary>
	public bool IsStandBy {
		get {
			return isStandBy;
		}
		set {
			isStandBy = value;
		}
	}



    public Transform  tryflyeffect;
    public Transform  relifeeffect;

    public float distoboss;

    public Vector3 fixdlgpos;

    public AudioClip[] reviveAC;

    public TurnRed turnRed;

	[NonSerialized]
	public bool isTryFly;

	[NonSerialized]
	public int level;

	[NonSerialized]
	public float ang;



	[CNName("螺旋桨特效正", false)]
	public GameObject flyEffect;
	[CNName("螺旋桨特效反", false)]
	public GameObject flyEffect2;
	[NonSerialized]
	public Player player;
	[NonSerialized]
	public Vector3 shootTargetPos;

	/// <summary>
	/// Collider centre scaled by the X scale at Awake. In fly mode Update adds it to the position
	/// to get bodyCenterV3.
	/// </summary>
	Vector3 capsuleColliderCenterV3;
	[NonSerialized]
	public PlaneBear bear;

	Rigidbody thisRigidbody;

	const float moveToPlayerLimit = 2f;

	/// <summary>
	/// Smoothing state for SetFlyAttackAnimator: the previous Z step, the averaged step and the
	/// last direction flag.
	/// </summary>
	float lastMoveZ, avgMoveZ;
	int flyI;

	void Awake() {
		self = this;
		myTF = transform;
		myAnimator = GetComponentInChildren<Animator>();
		thisRigidbody = GetComponent<Rigidbody>();
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
		bear = GetComponentInChildren<PlaneBear>();
        // distoboss keeps its Inspector value only when it lies strictly between 8 and
        // CanAttackDis. Example: with CanAttackDis 15, a value of 10 stays and a value of 5
        // becomes 15.
        if (distoboss > 8 && distoboss < CanAttackDis) {

        } else {
            distoboss = CanAttackDis;
        }
    }

    /// <summary>
    /// Revives the plane: shows the body and effect, reloads HP through SetInit, and starts
    /// FlyShoot_In in fly mode or SpecialStand otherwise. It stays invincible for 5 seconds, and
    /// reviveAC needs at least one clip.
    /// </summary>
    public void Relife() {
        BeInvincible = true;
        SetBody(true);
        if (relifeeffect) {
            relifeeffect.gameObject.SetActive(true);
        }
        // SetInit sets curStateType to None before the SetState call below. Without that, the Dead
        // state left from dying would make SetState ignore the call.
        SetInit();
        SoundEffectMgr.self.SetPlayEffectAC(reviveAC[UnityEngine.Random.Range(0, reviveAC.Length)]);
        if (Data.self.beFlyModel) {
            SetState(StateEnum.FlyShoot_In);
        } else {
            SetState(StateEnum.SpecialStand);
        }
        Data.self.SetEnemyTarget();
        // Queued drag steps are cleared so steps recorded before death don't move the plane after
        // revival.
        RemoveAllVirus();
        movePosList.Clear();
        Tool.SetCoroutine(this, () => {
            BeInvincible = false;
        }, 5f);
    }

	/// <summary>
	/// Starts the plane at the follow point pushed EnterPosZ along world Z and enters Come, with
	/// control flags and the virus buff list reset.
	/// </summary>
	void OnEnable() {
		SetPlayerTarget(Player.self);
		SetInit();
		BeControlMove = false;
		BeInFlyModelAni = false;
		beChangeFlyAniOver = false;
        isNoBossFly = false;
		Vector3 pos = GetFollowPos();
		pos.z += EnterPosZ;
		myTF.position = pos;
		lastMoveZ = 0f;
        virusBuffs = new List<VirusBuff>();
        SetState(StateEnum.Come);
    }

	/// <summary>
	/// Resets combat flags, timers, HP and visuals. It is shared by OnEnable and Relife.
	/// </summary>
	void SetInit() {
		BeInvincible = false;
		isTryFly = false;
		existShootBiont = null;
		IsStandBy = true;
		isDead = false;
		isAttract = false;
		bePlayerInSkill = false;
        isCanPlayHurtAC = true;
		attractTm = 0f;
		curFlyMoveSpeed = flyMoveSpeed;

		attackTm = 0f;
		curStateType = StateEnum.None;
        // If the saved HP is zero or below, the plane starts at 10% of saved max HP, truncated.
        // Example: MaxHp 250 gives 25.
        if((int)Data.self._saveFollowC[id].Hp <= 0) {
            curHp = (int)(0.1f * (int)Data.self._saveFollowC[id].MaxHp);
        } else {
            curHp = (int)Data.self._saveFollowC[id].Hp;
        }
        
        level = GameDataSave.GetLevel(RoleType.T_Plane, id);
        maxHp = (int)Data.self._saveFollowC[id].MaxHp;
        // The HP bar is only spawned outside direct start, at bodyCenterV3, and uses sprite index
        // 2.
        if(!Data.self.isDirectStart) {
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, null, true);
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
            MyHPTF.GetComponent<BiontHp>().HpIma.sprite = MyHPTF.GetComponent<BiontHp>().HpSprite[2];
            MyHPTF.gameObject.SetActive(true);
        }
        
        SetCanShoot(false);

        if (turnRed != null) {
            turnRed.SetTurnInit();
        }
        if(accelerateEffect) {
            accelerateEffect.SetActive(false);
        }
        if (shieldEffect) {
            shieldEffect.SetActive(false);
        }
    }

    public void SetPlayerTarget(Player player) {
		this.player = player;
	}

    public void SetHpInit() {
        if (MyHPTF) {
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
        }
    }

    /// <summary>
    /// Returns the HP bar to the pool and destroys the cloud instance, so the next SetFlyModel
    /// creates a fresh one.
    /// </summary>
    void OnDisable() {
        if (MyHPTF) {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        MyHPTF = null;
        if (flyChangeAniCloud) {
            DestroyObject(flyChangeAniCloud.gameObject);
            flyChangeAniCloud = null;
        }

    }

    void Update() {
		if (IsStandBy) {
			return;
		}
		if (Data.self.beFlyModel) {
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
		}
		UpdateFlyTouchMove();
		CheckAttract();
        CheckCD();

        // In fly mode after a win, shooting is switched off again every frame.
        if (Data.self.beFlyModel && Data.self.isGameWin) {
            SetCanShoot(false);
        }


        // Shows flyEffect while facing forward and flyEffect2 while facing back, toggling each one
        // only when its state needs to change.
        if (IsToLeft) {
			if (flyEffect != null && flyEffect.activeSelf) {
				flyEffect.SetActive(false);
			}
			if (flyEffect2 != null && !flyEffect2.activeSelf) {
				flyEffect2.SetActive(true);
			}
		} else {
			if (flyEffect != null && !flyEffect.activeSelf) {
				flyEffect.SetActive(true);
			}
			if (flyEffect2 != null && flyEffect2.activeSelf) {
				flyEffect2.SetActive(false);
			}
		}

    }

    /// <summary>
    /// Counts the shield time down by Tool.deltaTime. When it reaches zero, OverShield clears both
    /// the time and the remaining absorb value.
    /// </summary>
    void CheckCD() {
        if (isShielding) {
            shieldTm -= Tool.deltaTime;
            if (shieldTm <= 0) {
                OverShield();
            }
        }
    }



    /// <summary>
    /// Keeps the current target while it is alive, and does nothing while the player is in a skill.
    /// Otherwise each group is searched only when the groups before it found nothing. Within a
    /// group the winner is the candidate whose absolute world-Z distance is smallest and strictly
    /// below FoundMonsterDis. Example: with FoundMonsterDis 20 and candidates at dz -12 and +8, the
    /// +8 candidate is chosen.
    /// </summary>
    public void FindAttackTarget() {
        if (bePlayerInSkill) {
            return;
        }
        if (existShootBiont != null && !existShootBiont.isDead) {
            return;
        }
        List<Biont> curSkyEnemys = Data.self.curSkyEnemyBionts;
        float perDis = 0;
        existShootBiont = null;

        perDis = FoundMonsterDis;
        float calDis = 0f;
        for (int i = 0; i < curSkyEnemys.Count; i++) {
            if (curSkyEnemys[i] && curSkyEnemys[i].GetBeInCamera() && !curSkyEnemys[i].BeInvincible && !curSkyEnemys[i].isDead && curSkyEnemys[i].isAwake) {
                calDis = curSkyEnemys[i].myTF.position.z - myTF.position.z;
                if(Mathf.Abs(calDis) < perDis) {
                    perDis = Mathf.Abs(calDis);
                    existShootBiont = curSkyEnemys[i];
                }
            }
        }

        // The limit is reset before each group, so a near miss in one group doesn't narrow the
        // next. Ground candidates must also report a non-zero shoot position.
        perDis = FoundMonsterDis;
        if (existShootBiont == null) {
            List<Biont> curGroundEnemys = Data.self.curGroundEnemyBionts;
            for (int i = 0; i < curGroundEnemys.Count; i++) {
                if (curGroundEnemys[i] && curGroundEnemys[i].GetBeInCamera() && !curGroundEnemys[i].isDead && curGroundEnemys[i].isAwake&& !curGroundEnemys[i].BeInvincible && curGroundEnemys[i].GetShootTarPos() != Vector3.zero) {
                    calDis = curGroundEnemys[i].myTF.position.z - myTF.position.z;
                    if (Mathf.Abs(calDis) < perDis) {
                        perDis = Mathf.Abs(calDis);
                        existShootBiont = curGroundEnemys[i];
                    }
                }
            }
        }

        perDis = FoundMonsterDis;
        if (existShootBiont == null) {
            // Destroyable objects are filtered only by camera visibility, being alive and having a
            // non-zero shoot position. No awake or invincibility test applies here.
            List<Biont> curDestroyObjs = Data.self.curDestroyObj;
            if(curDestroyObjs.Count > 0)
            for (int i = 0; i < curDestroyObjs.Count; i++) {
                if (curDestroyObjs[i] && curDestroyObjs[i].GetBeInCamera() && !curDestroyObjs[i].isDead && curDestroyObjs[i].GetShootTarPos() != Vector3.zero) {
                    calDis = curDestroyObjs[i].myTF.position.z - myTF.position.z;
                    if (Mathf.Abs(calDis) < perDis) {
                        perDis = Mathf.Abs(calDis);
                        existShootBiont = curDestroyObjs[i];
                    }
                }
            }
        }
        // Cages are considered only in SmashCage chapters, and only when nothing else was found.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.SmashCage) {
            if (existShootBiont == null) {
                perDis = FoundMonsterDis;
                List<Biont> curCages = Data.self.curCages;
                for (int i = 0; i < curCages.Count; i++) {
                    if (curCages[i] && curCages[i].GetBeInCamera() && !curCages[i].isDead && !curCages[i].BeInvincible) {
                        calDis = curCages[i].myTF.position.z - myTF.position.z;
                        if (Mathf.Abs(calDis) < perDis) {
                            perDis = Mathf.Abs(calDis);
                            existShootBiont = curCages[i];
                        }
                    }
                }
            }
        }


    }



    /// <summary>
    /// Returns false only when there is no live target. If the target is farther than CanAttackDis
    /// along the active axis, the plane turns and then enters MoveToAttack. Within range, a target
    /// inside 45° of the facing direction in the YZ plane gives AttackStay (not re-entered if
    /// already there). Otherwise the plane enters AwayEnemy when the attack centre is off camera,
    /// or MoveToAnotherSide when it is on camera.
    /// </summary>
    public bool EnterAttackState() {
        if (existShootBiont == null||existShootBiont.isDead) {
            return false;
        }
        if (CheckAttackEnemy()) {
            SetRotate(existShootBiont.myTF.position, () => {
                SetState(StateEnum.MoveToAttack);
            });
        }
        else {
            Vector3 line;
            line = existShootBiont.myTF.position - myTF.position;
            line.x = 0;
            if (Vector3.Angle(line, IsToLeft ? Vector3.back : Vector3.forward) <= 45) {
                if (curStateType != StateEnum.AttackStay) {
                    SetState(StateEnum.AttackStay);
                }
            }
            else if (Tool.CheckIsOutOfCamera(GetAttackCentre())) {
                SetRotate(existShootBiont.myTF.position, () => {
                    SetState(StateEnum.AwayEnemy);
                });
                
            }
            else {
                SetRotate(existShootBiont.myTF.position, () => {
                    SetState(StateEnum.MoveToAnotherSide);
                });
               
            }
        }
        return true;
    }

    /// <summary>
    /// Point on the plane's side of the target, offset along Z (or X when turned) by half of
    /// CanAttackDis plus the height difference. Example: CanAttackDis 10, plane at y 6 and z 30,
    /// target at y 2 and z 20, gives (10+4)/2 = 7, so z = 27.
    /// </summary>
    Vector3 GetAttackCentre() {
        Vector3 centre;
        centre = new Vector3();
        if (!Data.self.isPlayerTrunX) {
            float increZ = existShootBiont.myTF.position.z + (CanAttackDis + myTF.position.y - existShootBiont.myTF.position.y) / 2 * ((myTF.position.z > existShootBiont.myTF.position.z) ? 1 : -1);
            centre = new Vector3(myTF.position.x, myTF.position.y, increZ);
        } else {
            float increX = existShootBiont.myTF.position.x + (CanAttackDis + myTF.position.y - existShootBiont.myTF.position.y) / 2 * ((myTF.position.x > existShootBiont.myTF.position.x) ? 1 : -1);
            centre = new Vector3(increX, myTF.position.y, myTF.position.z);
        }
        return centre;
    }
    /// <summary>
    /// True when the target is farther than CanAttackDis along the active axis, meaning the plane
    /// must close in first. existShootBiont must be non-null.
    /// </summary>
    public bool CheckAttackEnemy() {
        if (Data.self.isPlayerTrunX) {
            return Math.Abs(existShootBiont.myTF.position.x - myTF.position.x) > CanAttackDis? true:false;
        } else {
            return Math.Abs(existShootBiont.myTF.position.z - myTF.position.z) > CanAttackDis ? true : false;
        }
    }

    /// <summary>
    /// True when the plane is at least LockSceneDis from the player along the active axis.
    /// </summary>
    public bool CheckLockScreen() {
        if (Data.self.isPlayerTrunX) {
            return Mathf.Abs(myTF.position.x - player.myTF.position.x) >= LockSceneDis;
        } else {
            return Mathf.Abs(myTF.position.z - player.myTF.position.z) >= LockSceneDis;
        }
    }

    protected void playtalkAudio() {
        SoundEffectMgr.self.SetPlaySpeakAC(skillTalkAudio);
        SoundEffectMgr.self.SetPlayEffectAC(skillAudioClip);
    } 

	/// <summary>
	/// Plays the skill voice and sound, flags the player as in a skill, and holds the plane in
	/// Stand with stand-by on. A coroutine clears both after ContrlSkillCanMoveTime.
	/// </summary>
	public void DoControlSkill () {
		playtalkAudio();
		Data.self.IsPlayerInSkill = true;
		SetState(StateEnum.Stand);
		IsStandBy = true;
		Tool.SetCoroutine(this, () => {
			IsStandBy = false;
			Data.self.IsPlayerInSkill = false;
		}, ContrlSkillCanMoveTime);

		Vector3[] cameraV3s = CameraMgr.self.getCornersPos();
        Vector3 releaseCenter;
        // releaseCenter sits 10 units inside camera corner 0 on Z and halfway between corners 0
        // and 3 vertically. When the player faces left, corner 1 minus 10 is used for Z instead.
        releaseCenter.z = cameraV3s[0].z + 10;
        releaseCenter.y = (cameraV3s[0].y - cameraV3s[3].y) / 2 + cameraV3s[3].y;
        releaseCenter.x = cameraV3s[0].x;
        // This return comes after the coroutine is already scheduled, so stand-by and the skill
        // flag still clear even when no effect spawns.
        if(!player) {
            return;
        }
        Vector3 p = player.myTF.position;
		if (player) {
			Quaternion q = Quaternion.identity;
            if (!player.isLookRight) {
                    q.y = 180;
                    releaseCenter.z = cameraV3s[1].z - 10;
            }
            // id 2 spawns the effect at releaseCenter. The others spawn at the player position,
            // and id 4 first moves that position's Z to the midpoint of corners 0 and 3.
            if (id == 4) {//激光检查方向
                p.z = (cameraV3s[0].z + cameraV3s[3].z) / 2;
            }
			Data.self.objectPool.SetSpawn(skillEffect,( id != 2)? p: releaseCenter, q);
		}
	}

    /// <summary>
    /// attackTimes rises each time Attack is entered. Once it reaches ShootNumToMissile with a live
    /// target, it resets and the skill object is activated.
    /// </summary>
    public void MissileSkill() {
        if (attackTimes >= ShootNumToMissile && existShootBiont && !existShootBiont.isDead) {
            attackTimes = 0;
            followCskill.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Exit actions depend on the state being left. Leaving Dead does nothing and returns, so Dead
	/// holds until curStateType is reset. Leaving Attack sets the next shot time to now plus
	/// perShootTime and snaps the rotation to the axis-aligned facing. It also drops a cage target
	/// whenever any sky or ground enemy exists, so targeting goes back to enemies.
	/// </summary>
	public void SetState(StateEnum stateEnum) {
		bool SetIsAni = true;
		switch(curStateType) {
		case StateEnum.Dead: 
            SetIsAni = false;
            break;
        case StateEnum.Attack:
                attackTm = Tool.time + perShootTime;
                myTF.rotation = Quaternion.LookRotation(ReturnRotate());
                if (existShootBiont != null && existShootBiont.gameObject.GetComponent<Cage>()) {
                    if(Data.self.curGroundEnemyBionts.Count > 0 || Data.self.curSkyEnemyBionts.Count > 0) {
                        existShootBiont = null;
                    }
                }
                break;
        }
        if (!SetIsAni) {
            return;
        }

		SetAnimParam(stateEnum);
	}

    /// <summary>
    /// Axis-aligned facing: ±X when the player is turned on X, otherwise ±Z, based on IsToLeft.
    /// </summary>
    private Vector3 ReturnRotate() {
        if (Data.self.isPlayerTrunX) {
            return IsToLeft ? Vector3.right : Vector3.left;
        } else {
            return IsToLeft ? Vector3.back : Vector3.forward;
        }
    }

	/// <summary>
	/// Entering Attack counts the shot, caches the target's shoot position and, for targets that
	/// are not sky enemies, tilts the plane toward a point midway in height between target and
	/// plane. Example: plane at y 8 and target at y 0 aims at y 4. existShootBiont must be set
	/// here.
	/// </summary>
	void SetAnimParam(StateEnum stateEnum) {
		switch(stateEnum) {
		case StateEnum.Attack:
				attackTimes++;
                shootTargetPos = existShootBiont.GetShootTarPos();
			if (!Data.self.curSkyEnemyBionts.Contains(existShootBiont)) {
                    myTF.rotation = Quaternion.LookRotation(new Vector3(shootTargetPos.x, (shootTargetPos.y + myTF.position.y) / 2, shootTargetPos.z) - myTF.position);
				}
				break;
		case StateEnum.FlyShoot_Attack:
				SetFlyAttackAnimator(1f);
			break;
		}
		myAnimator.SetInteger("StateI", (int)stateEnum);
		curStateType = stateEnum;
	}

	/// <summary>
	/// Averages the current and previous Z steps, and zeroes the previous one first if the sign
	/// flipped. Example: last 2, now -1, gives a negative product, so last becomes 0, the average
	/// is -0.5, and flyI becomes 0. It returns early when flyI is unchanged.
	/// </summary>
	void SetFlyAttackAnimator(float moveZ) {
		if (lastMoveZ * moveZ < 0f) {
			lastMoveZ = 0f;
		}
		avgMoveZ = (moveZ + lastMoveZ) / 2;
		lastMoveZ = moveZ;
		if (avgMoveZ >= 0f) {
			if (flyI == 1) {
				return;
			}
			flyI = 1;
		} else {
			if (flyI == 0) {
				return;
			}
			flyI = 0;
        }
    }

    public void SetBody(bool isShow) {
        for (int i = 0; i < bodies.Length; i++) {
            bodies[i].SetActive(isShow);
        }
    }

    /// <summary>
    /// Ignored while invincible, during the boss camera, during the accelerate and fly-intro
    /// states, while the player is in a skill, or after death.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force,bool isCrit, HurtType hurtType = HurtType.Red,float debuffTm = 0, bool isSetDeadLine = false) {
		WDebug.WLog("飞机受伤");
		if (BeInvincible || Data.self.BeBossComeCamera || curStateType == StateEnum.AccelerateReady || curStateType == StateEnum.Accelerate || curStateType == StateEnum.FlyShoot_In || curStateType == StateEnum.FlyShoot_Ready || curStateType == StateEnum.FlyShoot_Try || bePlayerInSkill) {
			return;
		}
        if (isDead) {
            return;
        }
        // While GetPassChapterI is negative and HP is at or below 80% of max, incoming damage is
        // zeroed.
        if (GameDataSave.GetPassChapterI()<0&&curHp * 1.0f / maxHp <= 0.8f) {
            attack = 0;
        }
        // An active shield absorbs the whole hit. Its value falls by the damage and the shield
        // ends at zero or below, with nothing carried over to HP.
        if (isShielding) {
            shieldVal -= attack;
            if (shieldVal <= 0) {
                OverShield();
            }
            return;
        }
        // The hurt reaction plays even in direct start, where HP is not reduced.
        SetHurtTypeBuff(hurtType, force);
        if (!Data.self.isDirectStart) {
            curHp -= attack;
        }
        // On death the plane is marked dead, enemies retarget, the explosion and sound play, the
        // HP bar hides, Dead locks the state, and buttons are disabled.
        if (curHp <= 0) {
            isDead = true;
            Data.self.SetEnemyTarget();
            SoundEffectMgr.self.SetPlayEffectAC(deadAudioClip);
            PlaneDeadBom.SetActive(true);
            if(MyHPTF) {
                MyHPTF.SetActive(false);
            }
            SetState(StateEnum.Dead);
            Data.self.beBtnDisable = true;
        }

    }

    /// <summary>
    /// In fly mode hurtType is ignored: the plane flashes red, plays the sound under the hurtAcCD
    /// gate and enters FlyShoot_Hurt, unless it is already in FlyShoot_Hurt. On the ground, Red
    /// only flashes, HardHurt plays the gated sound and enters Hurt, and SpecialHurt enters
    /// SpecialHurt.
    /// </summary>
    private void SetHurtTypeBuff(HurtType hurtType, Vector3 force) {
        if (Data.self.beFlyModel) {
            if (curStateType != StateEnum.FlyShoot_Hurt) {
                SetTurnRed();
                if (isCanPlayHurtAC) {
                    isCanPlayHurtAC = false;
                    SoundEffectMgr.self.SetPlayEffectAC(greatHurtAudio);
                    Tool.SetCoroutine(this, () => {
                        isCanPlayHurtAC = true;
                    }, hurtAcCD);
                }
                SetState(StateEnum.FlyShoot_Hurt);
            }
        } else {
            if (hurtType == HurtType.Red) {
                SetTurnRed();
            } else if (hurtType == HurtType.HardHurt) {
                if (isCanPlayHurtAC) {
                    isCanPlayHurtAC = false;
                    SoundEffectMgr.self.SetPlayEffectAC(greatHurtAudio);
                    Tool.SetCoroutine(this, () => {
                        isCanPlayHurtAC = true;
                    }, hurtAcCD);
                }
                SetState(StateEnum.Hurt);
            } else if (hurtType == HurtType.SpecialHurt) {
                SetState(StateEnum.SpecialHurt);
            }
        }
    }

    public void SetTurnRed() {
        if (turnRed != null) {
            turnRed.SetTurnRed();
        }
    }

	/// <summary>
	/// Linear in level: base 20, +5 per level and level 3 give 35. The level is read fresh from
	/// GameDataSave.
	/// </summary>
	public override int GetDamage() {
		int BaseDamage = (int)Data.self.FollowCPropertys[id].BaseDamage;
		int level = GameDataSave.GetLevel(RoleType.T_Plane, id);
		int DamageAddWithLevel = (int)Data.self.FollowCPropertys[id].DamageAddWithLevel;
		return BaseDamage + level * DamageAddWithLevel;
	}

    /// <summary>
    /// Same formula as GetDamage, using the collider damage columns.
    /// </summary>
    public int GetColliderDamage() {
        int ColliderDamage = (int)Data.self.FollowCPropertys[id].ColliderDamage;
        int level = GameDataSave.GetLevel(RoleType.T_Plane, id);
        int ColliderDamageAddWithLevel = (int)Data.self.FollowCPropertys[id].ColliderDamageAddWithLevel;
        return ColliderDamage + level * ColliderDamageAddWithLevel;
    }

    [NonSerialized]
    public bool BeInFlyModelAni;
    public GameObject FlyComeInAni;
    Animator flyChangeAniCloud;
    /// <summary>
    /// Switches to fly mode by hiding the normal attack, entering FlyShoot_Fly and jumping to
    /// FlyShootModel's target. The cloud prefab is instantiated once as a child, keeps its prefab
    /// local position, and is reused later; UpdateFlyTouchMove follows its animation.
    /// </summary>
    public void SetFlyModel() {
        normalAttack.gameObject.SetActive(false);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_FlyToSky);
        SetState(StateEnum.FlyShoot_Fly);
        myTF.position = FlyShootModel.self.targetPos.position;

        if (flyChangeAniCloud == null) {
            Vector3 localPos = Data.self.FlyModelChangeAni.transform.localPosition;
            GameObject cloud = Instantiate(Data.self.FlyModelChangeAni);
            cloud.transform.SetParent(myTF);
            cloud.transform.localPosition = localPos;
            flyChangeAniCloud = cloud.GetComponent<Animator>();
        }
        flyChangeAniCloud.gameObject.SetActive(true);
        if (!Data.self.isDirectStart) {
            GamePanel.self.taskTopShow.SetActive(false);
            GamePanel.self.pauseObj.SetActive(false);
        }
    }

    public void ShowFlyComeInAni() {
        if (FlyComeInAni) {
            Data.self.objectPool.SetSpawn(FlyComeInAni, myTF.position, Quaternion.identity);
        }
    }

    bool BeControlMove;
    /// <summary>
    /// Control on enables shooting and FlyShoot_Attack. Control off disables shooting and enters
    /// FlyShoot_Idle. BeControlMove decides whether drags move the plane.
    /// </summary>
    public void SetFlyControl(bool BeCon) {
        if (BeCon) {
            BeControlMove = true;
            SetCanShoot(true);
            SetState(StateEnum.FlyShoot_Attack);
        } else {
            BeControlMove = false;
            SetCanShoot(false);
            SetState(StateEnum.FlyShoot_Idle);
        }
    }

    public void SetCanShoot(bool isCanShoot) {
        if (flyShoot) {
            flyShoot.SetActive(isCanShoot);
        }
    }

    public GameObject flyShoot;
    public float flyMoveSpeed;
    public float flyMoveASpeed;

    /// <summary>
    /// Without control, queued steps are dropped. On Android, a finger-count change from 0 to 1, 1
    /// to 2 or 2 to 1 sends a release, breaking the drag chain so the jump between fingers is never
    /// queued. Other platforms drag with mouse button 0.
    /// </summary>
    void UpdateTouchMove(Camera cameraT) {
        if (!BeControlMove) {
            if (movePosList.Count > 0) {
                movePosList.Clear();
            }
            return;
        }
        if (Application.platform == RuntimePlatform.Android) {
            isBeTouch = false;
            if (lastTouchCount == 0) {
                if (Input.touchCount == 1) {
                    isBeTouch = true;
                    self.SetFlyShootModelMove(cameraT, new Vector3(), false);
                }
            } else if (lastTouchCount == 1) {
                if (Input.touchCount == 2) {
                    isBeTouch = true;
                    self.SetFlyShootModelMove(cameraT, new Vector3(), false);
                }
            } else if (lastTouchCount == 2) {
                if (Input.touchCount == 1) {
                    isBeTouch = true;
                    self.SetFlyShootModelMove(cameraT, new Vector3(), false);
                }
            }
            lastTouchCount = Input.touchCount;

            if (!isBeTouch && Input.touchCount > 0) {
                self.SetFlyShootModelMove(cameraT, Input.GetTouch(0).position, true);
            }
        } else {
            if (Input.GetMouseButton(0)) {
                self.SetFlyShootModelMove(cameraT, Input.mousePosition, true);
            } else {
                self.SetFlyShootModelMove(cameraT, Input.mousePosition, false);
            }
        }
    }

    bool beTouchPoint;
    Vector3 lastTouch, nowTouch;
    int lastTouchCount;
    bool isBeTouch;
    /// <summary>
    /// A release resets the stored samples. A press projects the pointer ray to the plane's X
    /// distance from the camera, using the tangent of the ray's angle in the XY and XZ planes.
    /// Because lastTouch starts at zero, the first two samples after a release queue nothing, and
    /// from the third on each queues the step from the previous sample. Example: samples p1, p2, p3
    /// queue only p3 - p2.
    /// </summary>
    public void SetFlyShootModelMove(Camera cameraT, Vector3 touchPos, bool beTouch) {
        if (!beTouch) {
            if (beTouchPoint) {
                lastTouch = Vector3.zero;
                nowTouch = Vector3.zero;
            }
            beTouchPoint = false;
            return;
        }

        Transform cameraTF = cameraT.transform;
        float DisToCamera = cameraTF.position.x - myTF.position.x;
        Ray ray = cameraT.ScreenPointToRay(Input.mousePosition);

        Vector3 xDirectByCamera = ray.direction;

        Vector3 moveTargetpos = myTF.position;
        moveTargetpos.y = cameraTF.position.y + DisToCamera * Mathf.Sign(xDirectByCamera.y) * Mathf.Tan(Tool.GetAngleToRadian(Vector3.Angle(cameraTF.forward, new Vector3(xDirectByCamera.x, xDirectByCamera.y, 0))));
        moveTargetpos.z = cameraTF.position.z + DisToCamera * Mathf.Sign(xDirectByCamera.z) * Mathf.Tan(Tool.GetAngleToRadian(Vector3.Angle(cameraTF.forward, new Vector3(xDirectByCamera.x, 0, xDirectByCamera.z))));

        beTouchPoint = true;
        if (lastTouch == Vector3.zero) {
            lastTouch = nowTouch;
            nowTouch = moveTargetpos;
        } else {
            lastTouch = nowTouch;
            nowTouch = moveTargetpos;
            movePosList.Add(nowTouch - lastTouch);
        }
    }
    /// <summary>
    /// FIFO of world-space drag steps used up by DoMoveTouch.
    /// </summary>
    List<Vector3> movePosList = new List<Vector3>();

    /// <summary>
    /// The cloud animation is tracked even without control: past 0.1 normalized time the fly
    /// background is switched once, and at 1 the cloud hides and beChangeFlyAniOver is set.
    /// Movement runs only during Fly_Run with control, after zeroing rigidbody velocity so physics
    /// adds no drift.
    /// </summary>
    void UpdateFlyTouchMove() {
        if (!Data.self.beFlyModel) {
            return;
        }
        if (isDead) {
            return;
        }
        if (flyChangeAniCloud && flyChangeAniCloud.gameObject.activeSelf) {
            AnimatorStateInfo aniInfo = flyChangeAniCloud.GetCurrentAnimatorStateInfo(0);
            if (!beChangeFlyAni &&aniInfo.normalizedTime > 0.1f) {
                beChangeFlyAni = true;
                FlyShootModel.self.SetChangeFlyBackGround();
            }
            if (aniInfo.normalizedTime >= 1) {
                beChangeFlyAniOver = true;
                flyChangeAniCloud.gameObject.SetActive(false);
            }
        }
        if (FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run) {
            return;
        }
        if (!BeControlMove) {
            return;
        }
        if (thisRigidbody.velocity != Vector3.zero) {
            thisRigidbody.velocity = Vector3.zero;
        }

        UpdateTouchMove(CameraMgr.self.thisCamera);
        DoMoveTouch();
        AdjustPostion();
    }

    float curFlyMoveSpeed;

    /// <summary>
    /// Speed grows by flyMoveASpeed per second while steps are queued, from flyMoveSpeed set in
    /// SetInit. Each frame's budget uses up whole steps shorter than what remains, then part of the
    /// next, leaving the rest queued. Example: speed 10 and dt 0.02 give a budget of 0.2; for queue
    /// [0.05, 0.3], 0.05 is used whole and 0.15 taken from 0.3. Movement is scaled by 1 - buffs ×
    /// reduceSpeed (two buffs at 0.15 give 70%), but the budget counts unscaled length.
    /// </summary>
    void DoMoveTouch() {
        if (movePosList.Count >= 1 && !StayNoMove()) {
            if (movePosList.Count >= 1) {
                curFlyMoveSpeed += flyMoveASpeed * Tool.deltaTime;
                float moveDis = curFlyMoveSpeed * Tool.deltaTime;
                float m = 0f;
                Vector3 moveP = Vector3.zero;

                do {
                    if (movePosList[0].magnitude < moveDis - m) {
                        moveP = movePosList[0];
                        // In Accelerate the Z part of each step is removed.
                        if(curStateType == StateEnum.Accelerate) {
                            moveP.z = 0;
                        } else {
                            SetFlyAttackAnimator(moveP.z);
                        }
                        myTF.position += moveP* (1 - virusBuffs.Count * reduceSpeed);
                        flyDis += moveP.magnitude * (1 - virusBuffs.Count * reduceSpeed);
                        // Each disToReduceTm of scaled travel shortens the first virus buff by
                        // reduceTmVal and restarts the count.
                        if(virusBuffs.Count > 0 && flyDis >= disToReduceTm) {
                            flyDis = 0;
                            virusBuffs[0].ReduceTm(reduceTmVal);
                        }
                        m += movePosList[0].magnitude;
                        movePosList.RemoveAt(0);
                        
                    } else {
                        moveP = movePosList[0].normalized * (moveDis - m);
                        if (curStateType == StateEnum.Accelerate) {
                            moveP.z = 0;
                        } else {
                            SetFlyAttackAnimator(moveP.z);
                        }
                        myTF.position += moveP * (1 - virusBuffs.Count * reduceSpeed); ;
                        flyDis += moveP.magnitude * (1 - virusBuffs.Count * reduceSpeed); ;
                        if (virusBuffs.Count > 0 && flyDis >= disToReduceTm) {
                            flyDis = 0;
                            virusBuffs[0].ReduceTm(reduceTmVal);
                        }
                        movePosList[0] = movePosList[0] - movePosList[0].normalized * (moveDis - m);

                        break;
                    }
                    if (movePosList.Count <= 0) {
                        break;
                    }
                } while (true);
            } else {
                curFlyMoveSpeed = flyMoveSpeed;
            }
        }
    }

    float stayNoMove;
    /// <summary>
    /// Accumulates time while the head step is shorter than 0.1. Every 0.5 s of that it returns
    /// true once, which makes DoMoveTouch skip that frame. A larger step or an empty queue resets
    /// the timer.
    /// </summary>
    public bool StayNoMove() {
        if (movePosList.Count >= 1) {
            if (movePosList[0].magnitude < 0.1f) {
                stayNoMove += Tool.deltaTime;
                if (stayNoMove >= 0.5f) {
                    stayNoMove = 0f;
                    return true;
                }
            } else {
                stayNoMove = 0;
            }
        } else {
            stayNoMove = 0;
        }
        return false;
    }


    /// <summary>
    /// Clamps the plane 1 unit inside the fly camera area on Z and Y. Example: cameraLimitZ 0 and
    /// cameraZArea 20 give Z in [1, 19].
    /// </summary>
    void AdjustPostion() {
        if (myTF.position.z > FlyShootModel.self.cameraLimitZ -1 + FlyShootModel.self.cameraZArea) {
            Tool.SetPositionZ(myTF, FlyShootModel.self.cameraLimitZ -1 + FlyShootModel.self.cameraZArea);
        } else if (myTF.position.z < FlyShootModel.self.cameraLimitZ +1 ) {
            Tool.SetPositionZ(myTF, FlyShootModel.self.cameraLimitZ + 1 );
        }

        if (myTF.position.y > FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea-1) {
            Tool.SetPositionY(myTF, FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea - 1);
        } else if (myTF.position.y < FlyShootModel.self.cameraLimitY +1) {
            Tool.SetPositionY(myTF, FlyShootModel.self.cameraLimitY + 1);
        }
    }

    /// <summary>
    /// Does nothing without a flySkill or while buttons are disabled. Invincibility is set here and
    /// not cleared in this method.
    /// </summary>
    public void SetFlySkill() {
        if (flySkill == null || Data.self.beBtnDisable) {
            return;
        }
        flySkill.SetFlySkill();
        BeInvincible = true;
    }

    [NonSerialized]
    public bool bePlayerInSkill;
    /// <summary>
    /// Hides the plane by raising it 1000 units and lowers it back afterwards. The flag check keeps
    /// repeated calls from stacking the offset.
    /// </summary>
    public void SetPlayerInSkill(bool isInSkill) {
        if (isInSkill && !bePlayerInSkill) {
            existShootBiont = null;
            bePlayerInSkill = true;
            Tool.SetPositionY(myTF, myTF.position.y + 1000);
            SetState(StateEnum.Stand);
        } else if (!isInSkill && bePlayerInSkill) {
            bePlayerInSkill = false;
            Tool.SetPositionY(myTF, myTF.position.y - 1000);
        }
    }

    public void ResetExistEnemy(Enemy enemy) {
        if (existShootBiont == enemy) {
            existShootBiont = null;
        }
    }

    /// <summary>
    /// Uses the player's local space, so the offset turns with the player.
    /// </summary>
    public Vector3 GetFollowPos() {
        if (Data.self.isPlayerTrunX) {
            return player.myTF.TransformPoint(new Vector3(distanceWithHero, standHightVal, 0));
        } else {
            return player.myTF.TransformPoint(new Vector3(0, standHightVal, distanceWithHero));
        }
    }

    public Vector3 rotateTarget;
    public Action actionAfterRotate;
    /// <summary>
    /// If the target lies ahead in the YZ plane, the action runs at once. Otherwise the X scale is
    /// set to ±1 by the sign of the target's Z offset (which also resets Y and Z scale to 1), the
    /// target is stored, and Rotate is entered. In that case the action is kept in
    /// actionAfterRotate and not run here.
    /// </summary>
    public void SetRotate(Vector3 targetPos, Action action) {
        actionAfterRotate = action;
        Vector3 playTarLine= targetPos - myTF.position;
        playTarLine.x = 0;
        if(Vector3.Dot(playTarLine, myTF.forward) > 0) {
            if (actionAfterRotate != null) {
                actionAfterRotate();
            }
            return;
        }
        myTF.localScale = new Vector3((playTarLine.z > 0 ? 1 : -1), 1, 1);
        rotateTarget = targetPos;
        SetState(StateEnum.Rotate);
    }
    /// <summary>
    /// Compares Euler angle triples by vector distance. Example: player (0,0,0) and plane (0,180,0)
    /// give 180, so the result is true.
    /// </summary>
    private bool IsNeedTrun() {
        if (Vector3.Distance(player.myTF.eulerAngles, myTF.eulerAngles) > 90f) {
            return true;
        }
        return false;
    }

    [NonSerialized]
    public bool beChangeFlyAniOver;
    bool beChangeFlyAni;

    public FollowCFlySkill flySkill;
   
    bool isAttract;
    float attractTm;
    const float checkCD = 0.1f;
    float checkTm;
    public float attractR = 10;
    /// <summary>
    /// Durations add together. Setting checkTm to 0 makes the next Update pulse at once.
    /// </summary>
    public void SetAttract(float attractTm) {
        isAttract = true;
        this.attractTm += attractTm;
        checkTm = 0;

    }

    /// <summary>
    /// Tells every attract item within attractR of the plane that it is being pulled.
    /// </summary>
    void Attract() {
        for (int i = 0; i < Data.self.attracts.Count; i++) {
            if (Vector3.Distance(myTF.position, Data.self.attracts[i].GetPos()) <= attractR) {
                Data.self.attracts[i].SetBeAttract();
            }
        }
    }

    /// <summary>
    /// Counts the attract time down and pulses at most every checkCD (0.1 s) until it runs out.
    /// </summary>
    void CheckAttract() {
        if (!isAttract) {
            return;
        }
        attractTm -= Tool.deltaTime;
        if (attractTm <= 0) {
            isAttract = false;
            return;
        }
        if (Tool.time >= checkTm) {
            checkTm = Tool.time + checkCD;
            Attract();
        }
    }


    float shieldTm;

    int shieldVal;

    bool isShielding;

    [NonSerialized]
    public bool isNoBossFly;

    public GameObject accelerateEffect;

    public GameObject shieldEffect;

    /// <summary>
    /// Time and absorb value add to any shield already active, so repeated pickups stack.
    /// </summary>
    public void SetShield(float tm, int val) {
        isShielding = true;
        this.shieldTm += tm;
        shieldVal += val;
        if (shieldEffect) {
            shieldEffect.SetActive(true);
        }
    }

    void OverShield() {
        isShielding = false;
        shieldTm = 0;
        shieldVal = 0;
        if (shieldEffect) {
            shieldEffect.SetActive(false);
        }
    }

    public Transform[] buffPoints;
    List<VirusBuff> virusBuffs = new List<VirusBuff>();
    public int maxBuffNum = 5;
    float flyDis;
    public float disToReduceTm;
    public float reduceTmVal;
    public float reduceSpeed = 0.15f;
    /// <summary>
    /// Ignored once maxBuffNum buffs are held. The first buff restarts flyDis so travel counts from
    /// zero.
    /// </summary>
    public void SetVirusBuff(VirusBuff virusBuff) {
        if (virusBuffs.Count >= maxBuffNum) {
            return;
        }
        if(virusBuffs.Count <= 0) {
            flyDis = 0;
        }
        virusBuffs.Add(virusBuff);
    }

    public void RemoveVirusBuff(VirusBuff virusBuff) {
        if (!virusBuffs.Contains(virusBuff)) {
            return;
        }
        virusBuffs.Remove(virusBuff);
    }

    /// <summary>
    /// Returns the first buffPoints index not held by any buff, or -1 when every point is taken.
    /// </summary>
    public int GetBuffTarget() {
        int targetI = -1;
        for (int i = 0; i < buffPoints.Length; i++) {
            if (!GetBuffPointUsed(i)) {
                targetI = i;
                break;
            }
        }
        return targetI;
    }

    bool GetBuffPointUsed(int index) {
        bool b = false;
        for (int i = 0; i < virusBuffs.Count; i++) {
            if (virusBuffs[i].buffIndex == index) {
                b = true;
                break;
            }
        }
        return b;
    }

    /// <summary>
    /// Expires every buff by shortening it by 100000. It loops over a copy, so changes to
    /// virusBuffs during the loop don't disturb it.
    /// </summary>
    void RemoveAllVirus() {
        List<VirusBuff> tmpBuffs = new List<VirusBuff>(virusBuffs);
        for (int i = 0; i < tmpBuffs.Count; i++) {
            tmpBuffs[i].ReduceTm(100000);
        }
    }
}
