/*
 * Holds one shared game-state object that survives scene loads and is reached through the static
 * self set in Awake. It keeps role stats and saved HP, chapter and selection data, flags, live
 * enemy lists and layer masks. Awake builds the per-role save slots and masks. Start hooks
 * item-count events, applies debug options and then loads PlayerPrefs through SetLoadData, which
 * SetSaveData mirrors key for key. Purchase and upgrade methods spend currency or call payment,
 * write levels through GameDataSave, then refresh HP and any open panels. The remaining helpers
 * query or act on the live enemy lists, the flag dictionary and the attract list.
 */
#pragma warning disable 414

using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using LSDK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;



public class Data : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake and used as the access point to this instance by the code in this
	/// document; it stays null until Awake runs.
	/// </summary>
	public static Data self;

	#region 保存存档数据 
	/// <summary>
	/// Sizes chapterStars in Awake and is the count used when every chapter is unlocked.
	/// </summary>
	[NonSerialized] public static int ChapterMaxNum = 25;

	[NonSerialized] public int selectChapterI;	//选择的关卡序数
	/// <summary>
	/// Allocated in Awake with ChapterMaxNum entries, one per chapter index.
	/// </summary>
	[NonSerialized] public int[] chapterStars;	//保存关卡的星级

    public Pool objectPool;				//ui
	public Pool uiPool;
    public Pool pathPool;               //路径

    public GameObject uiHurtNumObj;                 //伤害显示
    public GameObject uiCriticalHurtNumObj;         //暴击伤害显示
    public GameObject BiontHpObj;                   //血条预制体
    public GameObject PlayerDialogue;               //飞机提示框
    public GameObject FlyDialogObj;                 //技能台词
    public GameObject FlyModelChangeAni;            //变身动画
    public GameObject RepairAni;                    //血条涨满，修复动画
    public GameObject ChangeRoleAni;                //主角转换动画

    [Header("UI界面展示坦克列表")]
    public Transform[] UiRole_Tank;
    [Header("UI界面展示飞机列表")]
    public Transform[] UiRole_Plane;

    #region 物体层级
    [NonSerialized] public int playerLayer;
    [NonSerialized] public int enemyLayer;
    [NonSerialized] public int sceneLayer;
    [NonSerialized] public LayerMask enemyLayerMask;
    [NonSerialized] public LayerMask sceneLayerMask;
    [NonSerialized] public LayerMask playerLayerMask;
    #endregion

    [Header("坦克属性")]
    public PlayerProperty[] PlayerPropertys;          //各个坦克的属性
    [Header("飞机属性")]
    public PlayerProperty[] FollowCPropertys;         //各个飞机的属性

    #region 角色数据
    [Serializable]
    public class PlayerProperty {
        [CNName("名称")]
        public string Name;						//显示名称
		public ObscuredInt BaseHp;				//初始血
		public ObscuredInt HpAddWithLevel;		//等级
		public ObscuredInt BaseDamage;			//子弹伤害
		public ObscuredInt DamageAddWithLevel;	//等级伤害
		public ObscuredInt ColliderDamage;		//碰撞伤害
		public ObscuredInt ColliderDamageAddWithLevel;	//等级处理
		public ObscuredFloat MinDamagePercent;	//最小伤害系数
		public ObscuredFloat MaxDamagePercent;	//最大伤害系数
		public ObscuredInt MaxAngry;			//最大怒气值
		public ObscuredInt AngleAddWithCombo;	//连击增加的怒气值

		public SkillProperty[] SkillPropertys;
        public ObscuredFloat transfromCD;       //极限变形时间
        [Serializable]
		public class SkillProperty {
			public ObscuredFloat SkillCD;		//冷却时间
			public AudioClip SkillAudioClip;	//技能音效
		}
	}
    [Serializable]
    public class SavePlayer {
        public ObscuredInt Hp;
        public ObscuredInt MaxHp;
        public ObscuredInt beTry;
    }

    /// <summary>
    /// Both arrays take their length from MaxPlayer and MaxFollowC, which as statics are set before
    /// any instance initializer runs, so each array holds 5 slots; Awake fills every slot with a
    /// fresh SavePlayer.
    /// </summary>
    [NonSerialized] public SavePlayer[] _savePlayers = new SavePlayer[MaxPlayer];	//开始为消耗品，后面为储存数据
    [NonSerialized] public SavePlayer[] _saveFollowC = new SavePlayer[MaxFollowC];	//开始为消耗品，后面为储存数据
    public static int MaxPlayer = 5;
    public static int MaxFollowC = 5;
	#endregion

	#region Boss 真遗墓

	//通关统计
	[NonSerialized] public bool isGameWin;              //当前关卡结束
    [NonSerialized] public bool isGameOver;
    [CNName("玩家当前选择坦克")]
    public int curPlayerI;						        //玩家当前选择的坦克
    [NonSerialized] public int curFollowCI;             //玩家当前选择的飞机
    [NonSerialized] public int curReviveNum;            //关卡中的复活次数

    #region 增加新的飞机时使用
    /// <summary>
    /// -1 means no previous plane is recorded; CreatNewPlane writes the outgoing plane id here
    /// before switching.
    /// </summary>
    [NonSerialized] public int tryLastPlayerI = -1;     //上一个坦克试用状态
    [NonSerialized] public int tryLastFollowCI = -1;       //上一个飞机试用状态
    #endregion

    #region 车辆，角色变形相关
    public bool isPlayerTrunX;                          // 当前玩家的状态
    #endregion

    [CNName("当前攻击生物数量")]
    public float curAttakEnemyNum;

    [CNName("当前攻击Boss数量")]
    public float curAttackBossNum;

	/// <summary>
	/// DecorateActivite sets this when the player enters its trigger and clears it once
	/// curDestroyObj is empty.
	/// </summary>
	public bool isAttackMode;							//是否是攻击模式，有boss在时，开启攻击模式

	[NonSerialized]public float passGameUseTime;		//通关游戏所使用的时间

    #region 礼包数据对象
    [NonSerialized] public ObscuredBool beGiftYSQPayment;   //是否已经付费的卡聂尔军团（t2）
    [NonSerialized] public int saveGiftYSQPassChapter;      //付费的卡聂尔军团第一次关卡（t2）
    [NonSerialized] public int saveGetGiftYSQFree;          //付费后领了免费的次数（t2）
    #endregion

    #region 开关
    [NonSerialized] public bool beChangeRole1;           //开启到达指定关卡开始弹出购买坦克提示
    [NonSerialized] public bool beChangeRole2;           //开启到达指定关卡开始弹出购买坦克提示             
    [NonSerialized] public bool beBtnDisable;            //是否禁用音乐,效果,震动按钮
    [NonSerialized] public bool beLogin360;              //360登录成功
    [NonSerialized] public bool beFlyModel;              //是否是飞行状态
    public bool endlessMode;                             //是否开启无尽模式
    public bool beGameRunning;                           //是否游戏开始  
    [NonSerialized] public bool IsPlayerInSkill;         //Player是否正在释放技能
    [NonSerialized] public bool isNonShowHpTF;           //是否显示敌人血量条
    [NonSerialized] public int EnterEndLessModelNum;     //进入无尽模式次数
    [NonSerialized] public bool beEndLessBoss;           //无尽模式的boss关
    [NonSerialized] public int EndLessBossWave;          //boss秒杀预警，初始化为1秒
    [NonSerialized] public bool BeBossComeCamera;        //boss来袭特写震屏
    public bool isDirectStart;                           //直接开始
    [NonSerialized] public bool isSimulateSpecialUser;   //测试专区用户
    #endregion
    #endregion
    #endregion

    #region Enemy数据设置
    /// <summary>
    /// Reset to 0 by ClearFlagMonsterDir together with the flag dictionary.
    /// </summary>
    [NonSerialized] public int curFlagNum = 0;      //地面对象标记的编号

    #region 怪物死亡时的引导线
    [Header("怪物死亡时的引导线预制体")]
    public GameObject[] deadLines;
    #endregion

    #region 场景上存在的对象
    /// <summary>
    /// Each call adds another anonymous listener to the dispatcher, so registering twice makes the
    /// callback run twice per event; the LogData argument is always passed as null.
    /// </summary>
    public void RegisterItemCountChanged(Action<int, int, LogData> callback)
    {
        LGameEventDispatcher.addListener("LItemCountChangeEvent", delegate (object sender, LGameEvent e)
        {
            LItemCountChangeEvent lItemCountChangeEvent = (LItemCountChangeEvent)e;
            if (callback != null)
            {
                callback(lItemCountChangeEvent.itemId, lItemCountChangeEvent.nums, null);
            }
        });
    }

    //限时钻石，限时体力，qury钥匙
    private void ItemChangedEvent(int itemId, int nums, LogData logData)
    {
        // A zero change is ignored, so subscribers hear only about real count changes.
        if (nums == 0)
        {
            return;
        }

        // Only item ids 1, 2 and 3 raise ItemChangedHandler; changes to any other id are dropped.
        if ((itemId == 1 || itemId == 2 || itemId == 3))
        {
            if (ItemChangedHandler != null)
            {
                ItemChangedHandler();
            }
        }
    }

    public delegate void ItemChange();

    /// <summary>
    /// Raised with no arguments by ItemChangedEvent, so listeners must read the new counts
    /// themselves.
    /// </summary>
    public event ItemChange ItemChangedHandler;
    [Header("当前地面的生物")]
    public List<Biont> curGroundEnemyBionts = new List<Biont>();		//当前地面的生物
    [Header("当前飞行的生物")]
    public List<Biont> curSkyEnemyBionts = new List<Biont>();		//当前飞行的生物

    [Header("当前装载小动物的笼子")]
    public List<Biont> curCages = new List<Biont>();

    [Header("当前玩家可摧毁的装饰层物品")]
    public List<Biont> curDestroyObj = new List<Biont>();

    /// <summary>
    /// Keyed by flag number; setFlagMonster keeps the first monster stored under a number.
    /// </summary>
    private Dictionary<int, MonsterFlag> d_FlagMonster = new Dictionary<int, MonsterFlag>();        //标记怪物

    [Tooltip("对象出屏销毁范围（x:距离屏幕上边，y:距离屏幕底部，z:距离屏幕左侧，w:距离屏幕右侧）")]
    public Vector4 ObjOutCameraRectV4 = new Vector4(30.0f, -30.0f, -10.0f, 30.0f);		//对象出屏销毁范围（x:距离屏幕上边，y:距离屏幕底部，z:距离屏幕左侧，w:距离屏幕右侧）

    [NonSerialized] public int[] endLessRewardItemData = new int[3];        //无尽模式点击领取道具

    #endregion
    #endregion

    #region 公用组件
    /// <summary>
    /// Debounce flag owned by beCanClick and delayClick; true means the next click is accepted.
    /// </summary>
    private bool CanClick = true;
    #region System
    /// <summary>
    /// Sets self before anything else, so later calls through Data.self resolve to this object,
    /// then allocates the save slots and builds the layer masks.
    /// </summary>
    void Awake() {
        WDebug.WLog("Data.Awake");
        self = this;
		chapterStars = new int[ChapterMaxNum];
        
        // Keeps this object, and all state held in it, alive across scene loads.
        DontDestroyOnLoad(gameObject);
       
        for (int i = 0; i < _savePlayers.Length; i++) {
            _savePlayers[i] = new SavePlayer();
        }

        for (int i = 0; i < _saveFollowC.Length; i++) {
            _saveFollowC[i] = new SavePlayer();
        }
        // NameToLayer returns -1 for an unknown name, and because C# masks an int shift count to
        // five bits, 1 << -1 gives bit 31 rather than an empty mask.
        playerLayer = LayerMask.NameToLayer("Player");
        enemyLayer = LayerMask.NameToLayer("Enemy");
        sceneLayer = LayerMask.NameToLayer("Scene");
        sceneLayerMask = 1 << sceneLayer;

        enemyLayerMask = 1 << enemyLayer;
        playerLayerMask = 1 << playerLayer;

        
    }

    /// <summary>
    /// Runs after Awake, so self and the save slots already exist when loading starts.
    /// </summary>
    void Start () {
        RegisterItemCountChanged(ItemChangedEvent);

        //清空全部缓存数据
        if (InitSet.self != null && InitSet.self.beClearAllData)
        {
            // Runs before SetLoadData, so after a wipe every value loaded below falls back to its
            // default of 0.
            PlayerPrefs.DeleteAll();
        }

        //解锁全部关卡和地图
        if (InitSet.self != null && InitSet.self.passAllChapter)
        {
            // The count is reset to zero before adding, so it ends at exactly ChapterMaxNum
            // instead of growing on every launch.
            LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count = 0;
            LItemManager.Instance.AddItem(ItemID.G_PassChapterNum, ChapterMaxNum);
        }

        // Called last so it reads the prefs after the optional wipe and chapter unlock have been
        // applied.
        SetLoadData();
    }
    #endregion

    //读取游戏数据
    public void SetLoadData() {
		// Each GetInt defaults to 0 when its key is absent, so a fresh install starts on chapter 0
		// with tank 0 and plane 0.
		selectChapterI = PlayerPrefs.GetInt("selectChapterI", 0);
        curPlayerI = PlayerPrefs.GetInt("curPlayerI", 0);
        curFollowCI = PlayerPrefs.GetInt("curFollowCI", 0);

        // 七天登陆
        PanelSevenLogin.getSevelLoginData();

        // Flags are stored as 1 or 0; any stored value other than 1 reads back as false.
        beGiftYSQPayment = (PlayerPrefs.GetInt("beGiftYSQPayment", 0) == 1 ? true : false);
        saveGiftYSQPassChapter = PlayerPrefs.GetInt("saveGiftYSQPassChapter", 0);
        saveGetGiftYSQFree = PlayerPrefs.GetInt("saveGetGiftYSQFree", 0);

        // 新手引导
        TeachMgr.GetTeachItemTimes();

        //加载360登录信息
        beLogin360 = (PlayerPrefs.GetInt("beLogin360") == 1 ? true : false);

        //测试专区用户
        isSimulateSpecialUser = (PlayerPrefs.GetInt("isSimulateSpecialUser") == 1 ? true : false);
       
        // Dialog flags are loaded only when a StoryDialogMgr instance exists and the game is not
        // in direct-start mode.
        if (StoryDialogMgr.self && !isDirectStart)
        {
            StoryDialogMgr.GetDialogFlag();
        }
    }
    #endregion

    #region 存储数据
    /// <summary>
    /// 保存游戏数据
    /// </summary>
    public void SetSaveData() {
        //存储当前选择关卡
        PlayerPrefs.SetInt("selectChapterI", selectChapterI);
        // Keys match SetLoadData one for one; renaming a key on only one side loses that value on
        // the next launch.
        PlayerPrefs.SetInt("curPlayerI", curPlayerI);
        PlayerPrefs.SetInt("curFollowCI", curFollowCI);

        // 七天登陆
        PanelSevenLogin.saveSevenLoginData();

        //礼包数据对象
        PlayerPrefs.SetInt("beGiftYSQPayment", beGiftYSQPayment ? 1 : 0);
        PlayerPrefs.SetInt("saveGiftYSQPassChapter", saveGiftYSQPassChapter);
        PlayerPrefs.SetInt("saveGetGiftYSQFree", saveGetGiftYSQFree);

        // 新手引导
        TeachMgr.SaveTeachItemTimes();
        PlayerPrefs.SetInt("beLogin360", beLogin360 ? 1 : 0);
        PlayerPrefs.SetInt("isSimulateSpecialUser", isSimulateSpecialUser ? 1 : 0);
        StoryDialogMgr.SaveDialogFlag();
    }

    #endregion

    #region 角色公用
    /// <summary>
    /// Looks up roleI in the tank cost table when roleType casts to 0 and in the plane table
    /// otherwise, then pays in one of three ways: a real-money charge, spending an owned currency
    /// item, or, when that item is short, a top-up panel whose callback retries the spend.
    /// GameDataSave.BuyRole is called only after a charge or spend has succeeded.
    /// </summary>
    public void unLockGameRoleBuy(RoleType roleType, int roleI, Action successAction, Action failAction)
    {
        RoleCost costData = ((int)roleType == 0 ? RoleCostData.self.buyTankCost : RoleCostData.self.buyPlaneCost)[roleI];
        PayTypeEnum cType = costData.buyRoleCost.costType;
        int costnums = costData.buyRoleCost.costNum;
        int roleItemID = ItemID.GetRoleItemID((RoleType)roleType, roleI);

        // RMB costs go straight to the payment SDK; the result arrives in the callback, so
        // successAction can run well after this method has returned.
        if (cType == PayTypeEnum.RMB)
        {
            Payment.GetInstance.CallBuyItemCharge((int)costData.buyRoleCost.buyItemId, delegate (PayResult payResult, int num, int payType)
            {
                if (payResult.code == PayResultCode.SUCCESS)
                {
                    WDebug.WLog("计费成功获取角色" + roleI);
                    GameDataSave.BuyRole(roleType, roleI);
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
            }, (int)costData.buyRoleCost.buyItemId, 1, LPayReason.ANa, true);
        }
        else if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(cType), costnums, LogData.Get(LPayReason.ANa, roleItemID, 1, -1)))
        {
            GameDataSave.BuyRole(roleType, roleI);
            if (successAction != null)
            {
                successAction();
            }
        }
        else
        {
            // Chooses which panel id to open based only on whether the missing currency is
            // diamonds.
            int num = (cType == PayTypeEnum.Diamond ? 53 : 51);
            // The gift panel is shown to special users outside a forced-validation channel, or
            // whenever isSimulateSpecialUser is set; everyone else gets the RMB tips panel.
            if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || isSimulateSpecialUser)
            {
                PanelGiftNoNormal.OpenPanel(num, RoleType.T_Tank, 0, delegate
                {
                    if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(cType), costnums, LogData.Get(LPayReason.ANa, roleItemID, 1, -1)))
                    {
                        GameDataSave.BuyRole(roleType, roleI);
                    }
                    if (successAction != null)
                    {
                        successAction();
                    }
                });
            }
            else
            {
                // The spend is retried only after the panel reports SUCCESS; on any other result
                // nothing is bought and no callback runs.
                PanelRMBTips.OpenPanel((int)num, roleItemID, delegate (PayResultCode payResule)
                {
                    if (payResule == PayResultCode.SUCCESS)
                    {
                        if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(cType), costnums, LogData.Get(LPayReason.ANa, roleItemID, 1, -1)))
                        {
                            GameDataSave.BuyRole(roleType, roleI);
                        }
                        if (successAction != null)
                        {
                            successAction();
                        }
                    }
                }, false);
            }
        }
    }

    /// <summary>
    /// The cost is read from upLVCost at the role's current level, so a role at level 2 pays
    /// upLVCost[2], and a level past the end of the table throws. When beFree is true the ||
    /// short-circuits, UseItem is never called and the level rises at no cost.
    /// </summary>
    public void upLVGameRoleBuy(RoleType roleType, int roleI, bool beFree, Action successAction, Action failAction)
    {
        int curLV = GameDataSave.GetLevel(roleType, roleI);
        PayTypeEnum cType = RoleCostData.self.upLVCost[curLV].costType;
        int costnums = RoleCostData.self.upLVCost[curLV].costNum;
        int roleItemID = ItemID.GetRoleItemID((RoleType)roleType, roleI);

        if (beFree || LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(cType), costnums, LogData.Get(LPayReason.Huang, roleItemID, 1, -1)))
        {            
            // false requests a single-step level gain rather than a jump to the maximum.
            UPRoleLv(roleType, roleI, false);
            if (successAction != null)
            {
                successAction();
            }
        }
        else
        {
            int num = (cType == PayTypeEnum.Diamond ? 53 : 51);
            if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || isSimulateSpecialUser)
            {
                PanelGiftNoNormal.OpenPanel(num, RoleType.T_Tank, 0, delegate
                {
                    if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(cType), costnums, LogData.Get(LPayReason.Huang, roleItemID, 1, -1)))
                    {
                        UPRoleLv(roleType, roleI, false);
                        if (successAction != null)
                        {
                            successAction();
                        }
                    }
                });
            }
            else
            {
                PanelRMBTips.OpenPanel((int)num, roleItemID, delegate (PayResultCode payResule)
                {
                    // Both conditions sit in one test, so a payment that succeeds but still leaves
                    // too little currency grants nothing.
                    if (payResule == PayResultCode.SUCCESS && LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(cType), costnums, LogData.Get(LPayReason.Huang, roleItemID, 1, -1)))
                    {
                        UPRoleLv(roleType, roleI, false);
                        if (successAction != null)
                        {
                            successAction();
                        }
                    }
                }, false);
            }
        }
    }

    public void maxLVGameRoleBuy(RoleType roleType, int roleI, Action successAction, Action failAction)
    {
        int roleItemID = ItemID.GetRoleItemID((RoleType)roleType, roleI);
        // Always a real-money charge; the role item id is passed along with the purchase, and the
        // level jumps to maximum only when the charge succeeds.
        Payment.GetInstance.CallBuyItemCharge(49, delegate (PayResult payResult, int num, int payType)
        {
            if (payResult.code == PayResultCode.SUCCESS)
            {
                UPRoleLv(roleType, roleI, true);
                if (successAction != null)
                {
                    successAction();
                }
            }
        }, roleItemID, 1, LPayReason.ANa, true);
    }

    /// <summary>
    /// The level is written first because UpdateLvRoleHp recomputes HP from the stored level;
    /// swapping the two calls would size HP for the old level. Open panels are refreshed last.
    /// </summary>
    public void UPRoleLv(RoleType roleType, int roleI, bool beMax)
    {
        if (!beMax)
        {
            GameDataSave.AddLevel(roleType, roleI);
        }
        else
        {
            GameDataSave.AddMaxLevel(roleType, roleI);
        }
        UpdateLvRoleHp(roleType, roleI, true);
        ShowUpdateUI();
    }

    /// <summary>
    /// 刷新UI界面信息
    /// </summary>
    public void ShowUpdateUI()
    {
        // Each panel is refreshed only while it is active, so calling this with no panels open
        // does nothing.
        if (PanelSelectTank.bePanelActive())
        {
            PanelSelectTank.self.showDetials(false);
        }
        if (PanelTankUpdate.bePanelActive())
        {
            PanelTankUpdate.self.showDetials(false);
        }

        if (PanelSelectPlane.bePanelActive())
        {
            PanelSelectPlane.self.showDetials(false);
        }
        if (PanelPlaneUpdate.bePanelActive())
        {
            PanelPlaneUpdate.self.showDetials(false);
        }

        if (PanelUpdate.bePanelActive())
        {
            PanelUpdate.self.showDetials();
        }
        // 结算面板
        if (PanelGameSuccess.bePanelActive())
        {
            PanelGameSuccess.self.settleBtnContrl.updateBtn();
        }
        if (PanelGameFail.bePanelActive())
        {
            PanelGameFail.self.settleBtnContrl.updateBtn();
        }
    }

    //升级角色后，按比例恢复角色血量
    public void UpdateLvRoleHp(RoleType roleType, int roleI, bool beUpLv)
    {
        // Both lines pick the tank entry when roleType is 0 and the plane entry otherwise; roleI
        // must be in range for the property array and for the 5-slot save array.
        PlayerProperty rolePlayerPP = (roleType == 0 ? PlayerPropertys[roleI] : FollowCPropertys[roleI]);
        SavePlayer roleSavePlayer = ((int)roleType == 0 ? _savePlayers[roleI] : _saveFollowC[roleI]);

        //恢复血量
        int lastMaxHp = roleSavePlayer.MaxHp;
        // Example: BaseHp 100, HpAddWithLevel 20 and level 3 give MaxHp 160.
        roleSavePlayer.MaxHp = rolePlayerPP.BaseHp + rolePlayerPP.HpAddWithLevel * GameDataSave.GetLevel(roleType, roleI);

        // Level 1 means the role has just been acquired, so HP starts full.
        if (GameDataSave.GetLevel(roleType, roleI) == 1)
        {
            //第一级，代表第一次获取
            roleSavePlayer.Hp = roleSavePlayer.MaxHp;
        }
        else
        {
            // Only the increase in maximum is added, so damage already taken is kept: going from a
            // 140 max to a 160 max with Hp 90 leaves Hp 110.
            roleSavePlayer.Hp += (roleSavePlayer.MaxHp - lastMaxHp);    //升级后，增加血量
            if (beUpLv)
            {
                // The level-up animation plays only when beUpLv is true and the level is above 1.
                UiMgr.self.panelShowTips.ShowRoleUpLvAni();
            }
        }

        // Persists the updated slots immediately.
        GameDataSave.SaveRoleProperty();
    }

    //游戏关卡开启时获取主角角色数据
    public void UpdateGamePlayRoleHp()
    {
        // Live HP is copied back only when the role is owned and the selected id matches the role
        // actually in the scene; negative HP is stored as 0.
        if (GameDataSave.BeHas(RoleType.T_Tank, curPlayerI) && curPlayerI == Player.self.id)
        {
            _savePlayers[curPlayerI].Hp = Player.self.curHp;        //坦克的血条保存为当前血量
            if (_savePlayers[curPlayerI].Hp <= 0)
            {
                _savePlayers[curPlayerI].Hp = 0;
            }
        }
        if (GameDataSave.BeHas(RoleType.T_Plane, curFollowCI) && curFollowCI == FollowC.self.id)
        {
            _saveFollowC[curFollowCI].Hp = FollowC.self.curHp;          //飞机保存为当前血量
            if (_saveFollowC[curFollowCI].Hp <= 0)
            {
                _saveFollowC[curFollowCI].Hp = 0;
            }
        }
        // Saves even when neither branch ran.
        GameDataSave.SaveRoleProperty();
    }
    #endregion

    #region 通用接口
    /// <summary>
    /// 点击冷却检测
    /// </summary>
    /// <returns></returns>
    public bool beCanClick()
    {
        // Returns true at most once per 0.5 s of real time; further calls inside that window
        // return false.
        if (!CanClick)
        {
            return false;
        }
        else
        {
            CanClick = false;
            StartCoroutine(delayClick());
            return true;
        }
    }
    private IEnumerator delayClick()
    {
        CanClick = false;
        // Waits in unscaled time, so the cooldown still ends while the game is paused.
        yield return StartCoroutine(self.ClickDelayTime(0.5f));
        CanClick = true;
    }
    private IEnumerator ClickDelayTime(float delaytime)
    {
        float starttime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < starttime + delaytime)
        {
            yield return null;
        }
    }
    /// <summary>
    /// WaitForSeconds uses scaled time and would never finish at timeScale 0, so a paused game
    /// falls back to a real-time loop. The choice is made once, when the coroutine starts, so
    /// changing timeScale mid-wait does not switch modes.
    /// </summary>
    public IEnumerator GameDelayTime(float delaytime)
    {
        if (Time.timeScale == 0)
        {
            float starttime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }
    #endregion

    //生成新的飞机角色
    public void CreatNewPlane(int id)
    {
        // Does nothing when no plane is in the scene.
        if (FollowC.self != null)
        {
            // The position is read before Destroy so the replacement spawns where the old plane
            // was.
            Vector3 tempPos = FollowC.self.myTF.position;
            Destroy(FollowC.self.gameObject);
            Instantiate(GamePlayers.self.followCs[id], tempPos, Quaternion.identity);
            // The lines from here act on FollowC.self as it stands after Instantiate returns,
            // making the plane invincible and giving it full HP for its stored level.
            FollowC.self.BeInvincible = true;
            FollowC.self.maxHp = FollowCPropertys[id].BaseHp + FollowCPropertys[id].HpAddWithLevel * GameDataSave.GetLevel(RoleType.T_Plane, id);
            FollowC.self.curHp = FollowC.self.maxHp;

            // The outgoing id is recorded before curFollowCI is overwritten.
            self.tryLastFollowCI = curFollowCI;
            FollowC.self.myTF.position = tempPos;
            curFollowCI = id;
            // Skill cooldowns are reread for the new plane; in fly mode the plane is also put into
            // the trial fly-shoot state.
            GamePanel.self.GetSkillCD();
            if (self.beFlyModel)
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Try);
            }
        }
    }

    //通关后解锁的操作
    public string ShowKeyAchieve(string[] data)
    {
        // data needs at least three entries that parse as integers; int.Parse throws on any other
        // text, and a shorter array throws on the index.
        int achieveChance = int.Parse(data[0]); //解锁机会：1-通关；2-Wo(Waves)；3-Ke(Killed)
        int achieveType = int.Parse(data[1]);   //解锁类型说明：1-解锁图鉴1-到达关卡；2-资源类型,如果是道具则输出道具id；待扩展
        int achieveVlue = int.Parse(data[2]);   //解锁值

        if (achieveChance == 3)
        {
            if (achieveType == 1)
            {
                ///解锁到达指定关卡
                if (GameDataSave.GetPassChapterI() + 2 < achieveVlue)
                {
                    GameDataSave.AddPassChapterI(achieveVlue, true);
                }
            }
            else if (achieveType == -1)
            {
                // -1 unlocks every chapter and reports ChapterMaxNum as the reached chapter.
                GameDataSave.AddPassChapterI(Data.ChapterMaxNum, true);
                achieveVlue = Data.ChapterMaxNum;
            }
            return "解锁到第" + achieveVlue + "关";
   
        }
        else
        {
            // Any other chance value is turned into text by the payment config.
            string str = PaymentConfig.GetItemBuyBack(achieveType, achieveVlue);
            return str;
        }
    }

    //获取当前关卡之后未获得的角色
    public Role getSettlePushRole(int index)
    {
        // Indexes that are multiples of 3 (0, 3, 6) pick a plane; all others pick a tank. With
        // popping disabled the current role is returned. Otherwise the highest-index unowned role
        // is chosen, then the highest-index role below MaxLevel, and finally the current role.
        Role re = new Role();
        if (index % 3 == 0)
        {
            //弹出飞机角色
            re.roleType = RoleType.T_Plane;
            if (!AldeniaManager.GetInstance.bePopRole)
            {
                re.roleI = curFollowCI;
                return re;
            }
            else
            {
                //优先获取未获得的角色
                for (int i = self._saveFollowC.Length - 1; i >= 0; i--)
                {
                    if (!GameDataSave.BeHas(RoleType.T_Plane, i))
                    {
                        re.roleI = i;
                        return re;
                    }
                }

                //在获取满级的角色
                for (int j = self._saveFollowC.Length - 1; j >= 0; j--)
                {
                    if (GameDataSave.GetLevel(RoleType.T_Plane, j) < RoleCostData.self.MaxLevel)
                    {
                        re.roleI = j;
                        return re;
                    }
                }
                re.roleType = RoleType.T_Plane;
                re.roleI = self.curFollowCI;
            }
        }
        else
        {
            //弹出坦克角色
            re.roleType = RoleType.T_Tank;
            if (!AldeniaManager.GetInstance.bePopRole)
            {
                re.roleI = curPlayerI;
                return re;
            }
            else
            {
                //优先获取未获得的角色
                for (int i = self._savePlayers.Length - 1; i >= 0; i--)
                {
                    if (!GameDataSave.BeHas(RoleType.T_Tank, i))
                    {
                        re.roleI = i;
                        return re;
                    }
                }

                //在获取满级的角色
                for (int j = self._savePlayers.Length - 1; j >= 0; j--)
                {
                    if (GameDataSave.GetLevel(RoleType.T_Tank, j) < RoleCostData.self.MaxLevel)
                    {
                        re.roleI = j;
                        return re;
                    }
                }
                re.roleType = RoleType.T_Tank;
                re.roleI = self.curPlayerI;
            }
        }
        return re;
    }

    #region Boss关
    
    //使得所有地面存在的地面敌人死亡
    public void setAllEnemyDead()
    {
        // Loops over copies, so the loop is unaffected if a kill removes a biont from the live
        // list. Each Enemy receives int.MaxValue damage, and bionts without an Enemy component are
        // skipped.
        List<Biont> groundEmenys = new List<Biont>(curGroundEnemyBionts);
        for (int i = 0; i < groundEmenys.Count; i++)
        {
            if (groundEmenys[i].GetComponent<Enemy>() != null)
            {
                groundEmenys[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero, false, HurtType.NON, 0f, false);
            }
        }

        List<Biont> sceneEmenys = new List<Biont>(curSkyEnemyBionts);
        for (int i = 0; i < sceneEmenys.Count; i++)
        {
            if (sceneEmenys[i].GetComponent<Enemy>() != null)
            {
                sceneEmenys[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero, false, HurtType.NON, 0f, false);
            }
        }
    }

    #endregion

    #region No Connect
    //获取第一个拥有的角色
    public int GetRoleILock(RoleType roleType)
    {
        // Returns the lowest owned index; 0 is returned both when role 0 is owned and when no role
        // is owned.
        if (roleType == RoleType.T_Tank)
        {
            for (int i = 0; i < self._savePlayers.Length; i++)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < self._saveFollowC.Length; i++)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    //获取最强的角色
    public int GetBestRole(RoleType roleType)
    {
        // Scans from the highest index down, treating a higher index as stronger, and falls back
        // to 0 when no role is owned.
        if (roleType == RoleType.T_Tank)
        {
            for (int i = _savePlayers.Length - 1; i >= 0; i--)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = _saveFollowC.Length - 1; i >= 0; i--)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    #region 场景地面对象标记的功能

    //标记怪物
    public void setFlagMonster(int flagNum, MonsterFlag enemy)
    {
        // A duplicate flag number keeps the first monster and only prints the existing entry.
        if (d_FlagMonster.ContainsKey(flagNum))
        {
            print("can not store into dic----" + d_FlagMonster[flagNum]);
            return;
        }
        d_FlagMonster.Add(flagNum, enemy);
    }
    public MonsterFlag getFlagMonster(int flagNum)
    {
        if (d_FlagMonster.ContainsKey(flagNum))
        {
            return d_FlagMonster[flagNum];
        }
        else
        {
            // Callers must handle null for an unknown flag number.
            return null;
        }
    }

    public void ClearFlagMonsterDir()
    {
        // Resets the counter and the dictionary together, so numbering restarts at 0 with no stale
        // entries.
        curFlagNum = 0;
        d_FlagMonster.Clear();
    }
    #endregion
    #endregion
    
    #region 修改生物对象的吸引力
    public List<IAttract> attracts = new List<IAttract>();

    public int GetChapterLv()
    {
        // Endless mode takes its level from the endless manager; otherwise selectChapterI must be
        // a valid index into the chapter table.
        if (endlessMode)
        {
            return EndLessModeMgr.Instance.curEnemyLevel;
        }

        return ChapterMgr.self.chaptersCtrl[selectChapterI].chapterLv;
    }
    #endregion

    public void SetEnemyTarget()
    {
        // Only ground bionts are retargeted; sky bionts are left as they are.
        for (int i = 0; i < curGroundEnemyBionts.Count; i++)
        {
            curGroundEnemyBionts[i].SetAttackTarget();
        }
    }

    public void AddToAttract(IAttract attract)
    {
        // Keeps the list free of duplicates, so each attract is stored at most once.
        if (attracts.Contains(attract))
        {
            return;
        }

        attracts.Add(attract);
    }

    public void RemoveFromAttract(IAttract attract)
    {
        if (!attracts.Contains(attract))
        {
            return;
        }
        attracts.Remove(attract);
    }

    /// <summary>
    /// Sky bionts are searched only when no living ground biont of the type is found, so the result
    /// never mixes the two lists. Each match is cast to Enemy, and the cast throws if the biont is
    /// another Biont subtype.
    /// </summary>
    public List<Enemy> GetEnemyByType(BiontType biontType)
    {
        List<Enemy> enemys = new List<Enemy>();
        for (int i = 0; i < curGroundEnemyBionts.Count; i++)
        {
            if (curGroundEnemyBionts[i].biontType == biontType && !curGroundEnemyBionts[i].isDead)
            {
                enemys.Add((Enemy)curGroundEnemyBionts[i]);
            }
        }
        if (enemys.Count <= 0)
        {
            for (int i = 0; i < curSkyEnemyBionts.Count; i++)
            {
                if (curSkyEnemyBionts[i].biontType == biontType && !curSkyEnemyBionts[i].isDead)
                {
                    enemys.Add((Enemy)curSkyEnemyBionts[i]);
                }
            }
        }
        return enemys;
    }
}
