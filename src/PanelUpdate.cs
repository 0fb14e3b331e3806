/*
 * Upgrade panel for one role, chosen by RoleType and index. OpenPanel finds the static instance
 * through UiMgr on first use, then openPanel stores the role and the free flag and refreshes
 * through showDetials. During the free-upgrade teaching step, an upgrade levels the role directly
 * and moves teaching on to the back button; otherwise it goes through upLVGameRoleBuy. After a
 * level change, an open relive panel gets the role's saved Hp zeroed, and open goal, success or
 * fail panels refresh their push displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUpdate : MonoBehaviour
{//升级界面
    public const string panelName = "PanelUpdate";
    public static PanelUpdate self;
    public PropertyDetials propertyDetials;
    public SortCompent sortTF;
    public ShowCostBtn btnMaxLv;
    public ShowCostBtn btnUpLv;
    public Button btnBack;
    public Button btnMAXLV;
    public Button btnUPLV;

    public Transform uplvTF;
    public Transform freeuplvTF;

    /// <summary>
    /// Both flags start from befree. beFreeUpLv is cleared after the teaching upgrade, while
    /// beFreeRelive stays set so that BtnBack can open the relive teaching.
    /// </summary>
    private bool beFreeUpLv;
    private bool beFreeRelive;
    private RoleType roleType;
    private int roleI;
    private int curRoleLv;
    /// <summary>
    /// When true, the next Update clears it and runs LevelUpSuccessCallBack once.
    /// </summary>
    private bool isLevelUpSuccess;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// UiMgr must be able to return the panel on first use, since self is used with no further
    /// check.
    /// </summary>
    public static void OpenPanel(RoleType index, int roleI, bool befree)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelUpdate>();
            }
        }
        self.openPanel(index, roleI, befree);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnMAXLV.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUPLV.gameObject).onClick = OnButtonClick;
    }

    /// <summary>
    /// The back action pushed here calls exitPanel, not BtnBack, so system back skips the teaching
    /// and relive steps in BtnBack.
    /// </summary>
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }
    public void Update()
    {
        if (isLevelUpSuccess)
        {
            isLevelUpSuccess = false;
            LevelUpSuccessCallBack();
        }
    }
    void OnDisable()
    {
        // The count check keeps RemoveAt off an empty list; pushes and pops pair only if every
        // enable is matched by a disable.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiMgr.self.panelShowTips.HideAll();
        UiDepth.self.RemovePanelDepthOrder();
    }

    public void openPanel(RoleType index, int roleI, bool befree)
    {
        this.roleType = index;
        this.roleI = roleI;
        // Activation runs OnEnable, which registers depth and the back action before the contents
        // are filled.
        gameObject.SetActive(true);
        beFreeUpLv = befree;
        beFreeRelive = befree;
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Every button plays the back sound first, whichever button was pressed.
    /// </summary>
    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnMAXLV.gameObject)
        {
            BtnMaxLv();
        }
        else if (go == btnUPLV.gameObject)
        {
            BtnUpLv();
        }
    }
    /// <summary>
    /// Closes the Teach_UpLV_Back step if it is the current one. If the panel was opened as free,
    /// it then points relive teaching at the relive panel's repair button, which requires
    /// PanelGameRelive.self to exist.
    /// </summary>
    public void BtnBack()
    {
        if (PanelTeach.bePanelActive())
        {
            if (PanelTeach.self.teachEnum == TeachEnum.Teach_UpLV_Back)
            {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_UpLV_Back);
            }
        }
        exitPanel();
        if (beFreeRelive)
        {
            PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, PanelGameRelive.self.btnRepair.transform, Data.self.selectChapterI);
        }
    }

    //升级
    public void BtnUpLv()
    {
        Logment.GetInstance.SendPageLog(false, "升级按钮", "升级");
        // Teaching path: levels up directly, passing false to UPRoleLv, instead of going through
        // upLVGameRoleBuy.
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_FreeUp)
        {
            Data.self.UPRoleLv(roleType, roleI, false);
            // Cleared before showDetials so the free group hides and the normal upgrade buttons
            // show.
            beFreeUpLv = false;
            showDetials();
            if (PanelGameRelive.bePanelActive())
            {
                if (roleType == RoleType.Play)
                {
                    Data.self._savePlayers[roleI].Hp = 0;
                }
                else
                {
                    Data.self._saveFollowC[roleI].Hp = 0;//重新设置hp，使用时重置
                }
                GameDataSave.SaveRoleProperty();//保存血量
            }
            showPanel();
            // Moves teaching on to the back button on this panel.
            PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btnBack.transform, Data.self.selectChapterI);
        }
        else
        {
            //普通升级
            Data.self.upLVGameRoleBuy(roleType, roleI, beFreeUpLv, () =>
            {
                LevelUpSuccessCallBack();
            }, () =>
            {
                BtnBack();
            });
        }
    }
    void LevelUpSuccessCallBack()
    {
        if (PanelGameRelive.bePanelActive())
        {
            if (roleType == RoleType.Play)
            {
                Data.self._savePlayers[roleI].Hp = 0;
            }
            else
            {
                Data.self._saveFollowC[roleI].Hp = 0;//重新设置hp，使用时重置
            }
            GameDataSave.SaveRoleProperty();//保存血量
        }
        showDetials();
        showPanel();
    }
    //满级
    public void BtnMaxLv()
    {
        Logment.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");
        // Only success refreshes the panel; the failure callback is empty, so the panel stays open
        // as it was.
        Data.self.maxLVGameRoleBuy(roleType, roleI, () =>
        {
            showDetials();
            showPanel();
        }, () =>
        {
        });
    }
    /// <summary>
    /// Refreshes only the panels that are currently active.
    /// </summary>
    void showPanel()
    {
        if (PanelLevelGoal.bePanelActive())
        {
            PanelLevelGoal.self.goalPush.showPushDetails();
        }
        if (PanelGameSuccess.bePanelActive())
        {
            PanelGameSuccess.self.showSettlePushPay();
        }
        if (PanelGameFail.bePanelActive())
        {
            PanelGameFail.self.showSettlePushPay();
        }
    }

    public void showDetials()
    {
        sortTF.showSort(roleType, roleI);
        curRoleLv = GameDataSave.GetLevel(roleType, roleI);
        // Below the cap both buttons show with their prices; at or above it both are hidden.
        if (curRoleLv < RoleCostData.self.MaxLevel)//等级小于最大等级
        {
            btnUpLv.gameObject.SetActive(true);
            btnMaxLv.gameObject.SetActive(true);
            int cost = 0;
            // For RMB the price comes from the payment config and is cut to an int, so 5.9 would
            // show as 5.
            if (RoleCostData.self.maxLevelCost.costType == PayTypeEnum.RMB)
            {
                LPayItem payData = PaymentConfig.GetPayConfigItem((int)RoleCostData.self.maxLevelCost.buyItemId, 1, DealPayReason.Event_Exchange, true);
                cost = (int)payData.priceInRMB;
            }
            else
            {
                cost = RoleCostData.self.maxLevelCost.costNum;
            }
            btnMaxLv.setShowBtn(RoleCostData.self.maxLevelCost.costType, cost);
            // upLVCost is indexed by the current level, so it needs MaxLevel entries: a level-0
            // role shows upLVCost[0] and a role at MaxLevel-1 shows the last entry.
            btnUpLv.setShowBtn(RoleCostData.self.upLVCost[curRoleLv].costType, RoleCostData.self.upLVCost[curRoleLv].costNum);
        }
        else
        {
            btnUpLv.gameObject.SetActive(false);
            btnMaxLv.gameObject.SetActive(false);
        }
        propertyDetials.showDetials(roleType, roleI);
        // The free flag decides whether the free group or the normal upgrade group is visible.
        if (beFreeUpLv)
        {
            uplvTF.gameObject.SetActive(false);
            freeuplvTF.gameObject.SetActive(true);
        }
        else
        {
            uplvTF.gameObject.SetActive(true);
            freeuplvTF.gameObject.SetActive(false);
        }
    }
}
