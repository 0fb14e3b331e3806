/*
 * Holds the health and death of the BossKingOfTool boss; its visible parts are the
 * MonsterKingTool, MonsterKingSoldier and MonsterKingCar singletons. Enabling it registers it with
 * Data, scales its health by chapter level, reads the chapter's per-step health and slides it in
 * along Z with its camera on. Each hit lowers health, shows a number and updates the boss bar. The
 * killing hit sets all three parts dead, takes control from the player and clears the remaining
 * enemies. Other scripts reach it through the static self.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class BossKingOfTool : Biont
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static BossKingOfTool self;
    [CNName("被攻击点")]
    public Transform shootTargetPoint;//被攻击目标点

    [Header("受伤闪红物体")]
    public Transform[] RedBodyTF;
    [Header("身上的特效")]
    public GameObject[] objInBodys;
    [CNName("Boss摄像机")]
    public GameObject BossCamera;
    [System.NonSerialized] public BoxCollider thisBoxCollider;
    [System.NonSerialized] public float bodyRadius;//身体宽度
    [System.NonSerialized] public Rigidbody myRigidbody;
    [System.NonSerialized] protected Vector3 capsuleColliderCenterV3;
    [CNName("宽度")]
    public float bodyWidth;

    [CNName("Boss类型")]
    public BossType bossType;
    [CNName("随机伤害点显示位置Y")]
    public float HurtNumY = 2;//受击时飘字显示位置y偏移值
    [CNName("随机伤害点显示位置Z")]
    public float HurtNumZ = 2;//受击时飘字显示位置Z偏移值
    //死掉部分
    [Header("死亡相关")]
    public Enemy.DeadClass[] _Dead;

    [CNName("死亡掉落")]
    public AddRewardObj addRewardObj;
    [CNName("血条相关")]
    public ShowHpBar myShowHpBar;
    [CNName("是否是飞行怪物")]
    public bool isFlyEnmey;
    [CNName("基础血量")]
    public int baseBlood;
    [CNName("血量加成")]
    public int bloodAdd;
    [CNName("攻击力")]
    public int attackHurtval;
    [CNName("攻击力增加值")]
    public int attackAdd;
    [CNName("攻击类型")]
    public HurtType attackType;

    [CNName("移动入场距离")]
    public float moveDis;
    [CNName("移动入场时间")]
    public float moveTime;

    [CNName("玩具国王的车子")]
    public GameObject kingCar;
    /// <summary>
    /// Health per step of the boss bar, taken from the first chapter config whose bossType matches.
    /// If none matches, it keeps its previous value.
    /// </summary>
    int CurChapterBossHpOfOne;//当前章节boss血量

    void Awake()
    {
        self = this;
        myAnimator = GetComponentInChildren<Animator>();
        myTF = transform;
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        thisBoxCollider = GetComponent<BoxCollider>();
        // Radius and collider offset are scaled by localScale.x only, so a scale that differs in y
        // or z is not reflected.
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;
        myRigidbody = base.GetComponent<Rigidbody>();
        //记录碰撞体的中心点-目标点偏移量
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;

        myTFWidth = bodyWidth;
    }


    void OnEnable()
    {
        BossCamera.SetActive(true);
        // Paired with the decrement and Remove in OnDisable, so the count and the list track only
        // enabled bosses.
        Data.self.curAttackBossNum++;
        Data.self.curGroundEnemyBionts.Add(this);
        isDead = false;//重置死亡状态
        BeInvincible = false;//设置物体的无敌状态
        isAwake = false;//刚开始属于休眠状态
        kingCar.gameObject.SetActive(true);
        #region 设置血量
        myTF.rotation = Quaternion.LookRotation(Data.self.isPlayerTrunX ? Vector3.right : Vector3.back);
        // Example: baseBlood 1000, bloodAdd 200 and chapter level 3 give a maxHp of 1600. curHp
        // starts full again on every enable.
        maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
        curHp = maxHp;

        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        #endregion
        ComeBoss();

    }
    void ComeBoss()
    {
        // Slides back along Z by moveDis over moveTime. The boss camera switched on in OnEnable
        // turns off when the tween completes.
        transform.DOMoveZ(transform.position.z - moveDis, moveTime).OnComplete(() =>
          {
              BossCamera.SetActive(false);
          });
    }
    void Update()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (myTF)
        {
            // Collider center in world space; it anchors the damage numbers.
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        }

    }
    private void OnDisable()
    {
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);

    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        if (curHp <= 0 || attack <= 0)
        {
            return;//过滤无效攻击
        }

        if (BeInvincible)
        {
            //是无敌停止接下来的代码
            return;
        }

        // Health can drop below zero here. The boss bar receives that value, and the death check
        // below uses it.
        curHp -= attack;
        if (attack < 9999)
        {
            //不是瞬杀伤害就显示飘字
            //飘血
            Vector3 bloodV3 = new Vector3(bodyCenterV3.x,//偏移一个随机高度，区分出飞去的方向
                bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY),
                bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                {//暴击颜色和普通颜色不同
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, bloodV3, Quaternion.identity, null, true).
                        GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, bloodV3, Quaternion.identity, null, true).
                        GetComponent<UINumber>().SetImaNum(attack);
                }
            }



        }

        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_玩具国王);
        }


        if (curHp > 0)
        {
            // Only a boss that survives a HurtType.Red hit switches on its flash objects. Nothing
            // here switches them off again.
            if (hurtType == HurtType.Red)
            {
                for (int i = 0; i < RedBodyTF.Length; i++)
                {
                    RedBodyTF[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            //这个怪死了
            setDead();
        }
    }
    void setDead()//死亡
    {
        if (isDead == true)
        {
            return;
        }
        // StartDead runs at once up to its first yield, so isDead is already true when this
        // returns and later calls stop at the check above.
        StartCoroutine(StartDead());
    }
    IEnumerator StartDead()
    {
        // The parts are set dead before isDead becomes true. MonsterKingTool.SetState ignores
        // requests once isDead is set, which would stop SetDaed from setting 死亡.
        MonsterKingCar.self.SetDead();
        MonsterKingSoldier.self.SetDead();
        MonsterKingTool.self.SetDaed();
        isDead = true;
        BeInvincible = true;
        #region
        WDebug.WLog("玩家失控_BossKingOfTool");
        Player.self.IsDisControl = true;//玩家让系统控制
                                        #endregion

        // Data clears the remaining enemies at the end of this frame, after its updates.
        yield return new WaitForEndOfFrame();
        Data.self.setAllEnemyDead();//把场上剩余的怪物都干掉。
    }
}
