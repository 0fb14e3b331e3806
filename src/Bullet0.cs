/*
 * Projectile that moves forward, damages objects on its target layer through trigger contacts, and
 * reacts to scene geometry. Awake caches the collider and the target layer. Start, and every later
 * OnEnable once started, runs SetInit, which rolls damage, schedules when the box collider is on
 * and sets the expiry time. Update moves it, paces Loop-mode hits and hides it on expiry. Once and
 * Collider modes hit from OnTriggerEnter and Loop hits from OnTriggerStay; both paths meet in
 * SetTriggerOperate, which spawns pooled effects and hides the object rather than destroying it.
 */
using KV;
using UnityEngine;

/// <summary>
/// 子弹类型0
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Bullet0 : Bullet
{
    BoxCollider myBoxCollider;

    public enum AttackMode
    {
        Once,//一次性
        Loop,//循环
        Collider,//碰撞
    }

    /// <summary>
    /// 处理场景碰撞
    /// </summary>
    public enum SceneAffectMode
    {
        /// <summary>
        /// 无效果
        /// </summary>
        Null,
        /// <summary>
        /// 消失
        /// </summary>
        Destroy,
        /// <summary>
        /// 停留
        /// </summary>
        Stay,
    }

    public bool isAutoDestroy;//自动消失
    /// <summary>
    /// 自毁记录时间
    /// </summary>
    [VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    float curAutoDestroyDelayTime;//记录毁灭时间

    /// <summary>
    /// 相机震动
    /// </summary>
    public bool isCameraShake;
    [VisibilityWithBool("isCameraShake")]
    public ShakeType shakeType;

    public AudioClip bornAC;//诞生音效

    public AudioClip hitBiontAC;//击中生物音效

    public GameObject hitBiontEffectObj;//击中生物出现特效

    public int AttackBase;//攻击基础值    

    public int AttackAddWithlevel;

    #region 伤害相关属性

    public float MinDamagePercent;//15%-20% 15%临界点

    public float MaxDamagePercent;//100%-115% 115%临界点
    public HurtType hurtType;//受击类型

    public float DebuffTm;//DeBuff的持续时间

    public float DebuffTmAddWithLevel;//DeBuff的持续时间 每级递增的值

    bool haseShake;//震动一次

    int attack;//获取攻击值

    float debuffTm;//DeBuff的持续时间

    #endregion

    public bool isSetDeadLine;
    public bool isPenetrateTarget;//穿透目标

    public SceneAffectMode sceneAffectMode;

    public AttackMode attackMode;

    [VisibilityWithEnum("attackMode", VEOperator.Equal, (int)AttackMode.Loop)]
    public float attackCd;//攻击cd

    /// <summary>
    /// 触发延迟时间
    /// </summary>
    public float triggerDelayTime;
    /// <summary>
    /// 是否自动停止触发
    /// </summary>
    [VisibilityWithEnum("attackMode", VEOperator.NotEqual, (int)AttackMode.Once)]
    public bool isAutoStopTrigger;

    /// <summary>
    /// 自动停止触发时间
    /// </summary>
    [VisibilityWithBoolAndEnum("isAutoStopTrigger", true, "attackMode", false, (int)AttackMode.Once)]
    public float autoStopTriggerTime;

    float curAttackCdTime;

    bool curIsPauseAttack;

    [CNName("位移速度")]
    public float speed;

    float curSpeed;//设置当前速度

    bool IsCriticl;//是否暴击

    public enum ForceType
    {
        RelativeWorld,//相对世界发送方向
        RelativeSelf,//相对自己
        RandomZ,//随机Z轴方向穿透

    }
    public ForceType forceType;
    public Vector3 forceV3;

    [CNName("消失显示特效")]
    public GameObject destroyEffectObj;

    [CNName("特效生成修正位置")]
    public Vector3 destroyEffectPos;


    [CNName("刚体下路速度")]
    public Vector3 rigibadyForce;

    /// <summary>
    /// 碰到地面消失自身
    /// </summary>
    public bool beColliderGroundDestroy;

    /// <summary>
    /// Editor reset makes the collider a trigger and ensures a gravity-free Rigidbody, since Unity
    /// sends trigger messages only when one of the pair has a Rigidbody.
    /// </summary>
    private void Reset()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = false;
    }

    void Awake()
    {
        thisTF = transform;
        myBoxCollider = GetComponent<BoxCollider>();
        SetCheckTargetLayerMask();
    }



    /// <summary>
    /// Runs on each reuse from the pool: it reapplies the starting rigidbody velocity and clears
    /// the once-per-life shake flag.
    /// </summary>
    void OnEnable()
    {
        if (GetComponent<Rigidbody>() != null)
        {
            GetComponent<Rigidbody>().velocity = rigibadyForce;
        }

        haseShake = false;
        // On the very first enable Start has not run yet, so SetInit is left to Start; this flag
        // keeps it from running twice then.
        if (isStarted)
        {
            SetInit();
        }
    }

    bool isStarted;
    void Start()
    {
        isStarted = true;
        SetInit();
    }

    void SetInit()
    {
        if (bornAC != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
        }

        if (selfType == SelfType.Player)
        {
            // Example: AttackBase 10, AttackAddWithlevel 2 and level 5 give 20; with percents 0.9
            // and 1.15 the roll is a float between 18 and 23, truncated to an int, and the shot
            // counts as a crit when that result exceeds 20.
            int attack = AttackBase + AttackAddWithlevel * Player.self.curLevel;
            this.attack = (int)Random.Range(attack * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent,
                attack * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);

            IsCriticl = this.attack > attack;

            // The debuff duration is recomputed only for Stun or Forzen; for other hurt types it
            // keeps whatever value it held.
            if (hurtType == HurtType.Stun || hurtType == HurtType.Forzen)
            {
                debuffTm = DebuffTm + DebuffTmAddWithLevel * Player.self.curLevel;
            }
        }
        else if (selfType == SelfType.FollowC)
        {
            // Same roll as the player's, using the FollowC level and the current FollowC property
            // row; only Stun refreshes the debuff time.
            int attack = AttackBase + AttackAddWithlevel * FollowC.self.level;
            this.attack = (int)Random.Range(attack * (float)Data.self.FollowCPropertys[Data.self.curFollowCI].MinDamagePercent,
                attack * (float)Data.self.FollowCPropertys[Data.self.curFollowCI].MaxDamagePercent);

            IsCriticl = this.attack > attack;

            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm + DebuffTmAddWithLevel * FollowC.self.level;
            }
        }else if(selfType == SelfType.Enemy)
        {
            // Enemy damage has no random spread and grows with the chapter level; IsCriticl is not
            // set here.
            attack = AttackBase + AttackAddWithlevel * Data.self.GetChapterLv();
            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm;
            }
        }

        // A zero delay is turned into 0.1 seconds, and because the field itself is written this
        // persists for later enables; the else branch below is reached only with a negative delay.
        if (triggerDelayTime == 0) triggerDelayTime += 0.1f;
        //开启碰撞器
        if (triggerDelayTime > 0)
        {
            // The collider stays off until the delay passes; in Once mode it is then on for only
            // 0.1 seconds, so only overlaps made in that window count.
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = true;
                if (attackMode == AttackMode.Once)
                {
                    Tool.SetCoroutine(this, () =>
                    {
                        myBoxCollider.enabled = false;
                    }, 0.1f);
                }
            }, triggerDelayTime);
        }
        else
        {
            //开启碰撞器
            myBoxCollider.enabled = true;
            if (attackMode == AttackMode.Once)
            {
                Tool.SetCoroutine(this, () =>
                {
                    myBoxCollider.enabled = false;
                }, 0f);
            }
        }

        // Runs separately from the timers above: after autoStopTriggerTime the collider is turned
        // off, even if a Loop bullet is mid-cycle.
        if (isAutoStopTrigger)
        {
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = false;
            }, autoStopTriggerTime);
        }

        // Stored as an absolute time stamp so Update only compares it against Tool.time.
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        // Loop starts paused; Update opens the first window as soon as the cooldown stamp is not
        // in the future.
        if (attackMode == AttackMode.Loop)
        {
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }
        curSpeed = speed;
    }

    void Update()
    {
        if (curSpeed != 0)
        {
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }

        // Each time the cooldown stamp passes, hits are allowed until the next Update pauses them
        // again, so OnTriggerStay damages only in the physics steps that fall in that gap; with
        // attackCd 0.5 that gap recurs about every half second.
        if (attackMode == AttackMode.Loop)
        {
            if (curAttackCdTime <= Tool.time)
            {
                curAttackCdTime = attackCd + Tool.time;
                curIsPauseAttack = false;
            }
            else
            {
                curIsPauseAttack = true;
            }
        }

        // Expiry spawns the optional destroy effect, offset by destroyEffectPos, then deactivates
        // the object so the pool can reuse it.
        if (isAutoDestroy)
        {
            if(curAutoDestroyDelayTime <= Tool.time)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position + destroyEffectPos, Quaternion.identity);
                }
                gameObject.SetActive(false);
            }
        }

        // Enemy shots vanish as soon as the level is won.
        if(Data.self.isGameWin && selfType == SelfType.Enemy)
        {
            gameObject.SetActive(false);
        }
    }


    void OnTriggerStay(Collider other)
    {
        // Stay contact is used only by Loop mode and only while a hit window is open.
        if (attackMode != AttackMode.Loop || curIsPauseAttack) return;

        SetTriggerOperate(other.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        // Ground contact ends the bullet before any mode check, and still plays the hit sound.
        if (beColliderGroundDestroy && other.gameObject.layer == Data.self.sceneLayer)
        {
            if (destroyEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position + destroyEffectPos, Quaternion.identity);
            }
            gameObject.SetActive(false);
            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
            return;
        }

        // Loop bullets damage only through OnTriggerStay, so entering contact is ignored here.
        if (attackMode == AttackMode.Loop) return;

        SetTriggerOperate(other.gameObject);
    }

    /// <summary>
    /// Shared hit handler: objects on the target layer get damage and effects, and scene-layer
    /// objects apply sceneAffectMode. The camera shake at the end fires for any layer, at most once
    /// per enable.
    /// </summary>
    void SetTriggerOperate(GameObject other)
    {
        if (other.layer == attackTargetLayer)
        {
            // Damage is passed only if the object has a Biont; the sound and effect still play
            // without one.
            if (other.GetComponent<Biont>() != null)
            {
                other.GetComponent<Biont>().SetReceiveAttack(attack, GetForceV3(),
                    IsCriticl, hurtType, debuffTm, isSetDeadLine);
            }
            
            //击中生物的音效
            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
            //击中生物后生成特效
            if (hitBiontEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(hitBiontEffectObj, other.transform.position, Quaternion.identity);
            }

            // A non-penetrating bullet is used up by its first target; a penetrating one keeps
            // flying and may hit again.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position + destroyEffectPos, Quaternion.identity);
                }
                gameObject.SetActive(false);
            }
        }
        else if (other.layer == Data.self.sceneLayer)
        {
            if (sceneAffectMode != SceneAffectMode.Null)
            {
                if (sceneAffectMode == SceneAffectMode.Destroy)
                {
                    if (destroyEffectObj != null)
                    {
                        Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position + destroyEffectPos, Quaternion.identity);
                    }
                    gameObject.SetActive(false);
                }
                else if (sceneAffectMode == SceneAffectMode.Stay)
                {
                    // Stay mode freezes movement in place but leaves the bullet active and its
                    // collider as it was.
                    curSpeed = 0;
                }
            }

            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
        }

        if (isCameraShake && !haseShake)
        {
            haseShake = true;
            CameraMgr.self.shakeScreen(shakeType);
        }
    }
    //获取力度
    private Vector3 GetForceV3()
    {
        // Example: with forceV3 (0, 2, 5), RelativeSelf rotates it into the bullet's facing,
        // RandomZ returns (0, 2, z) with z between -5 and 5, and RelativeWorld returns it
        // unchanged.
        switch (forceType)
        {
            case ForceType.RelativeSelf:
                return thisTF.TransformDirection(forceV3);
            case ForceType.RandomZ:
                return new Vector3(forceV3.x, forceV3.y, Random.Range(-forceV3.z, forceV3.z));
            default:
                return forceV3;
        }
    }
}
