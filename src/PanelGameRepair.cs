/*
 * Asks whether to pay to restore a role whose durability has run out to full. Whether the player
 * repairs or backs out, it hands control back to whichever level goal panel is open so the level
 * can start. openPanel stores the role type and index before activating. showDetials then builds
 * the prompt from the cost entry returned by getRepairCost(0) and the role's item name. OnEnable
 * and OnDisable push and pop a back handler on UiMgr's PanelAction list and the depth order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏里修复面板
/// </summary>
public class PanelGameRepair : MonoBehaviour
{
    public const string panelName = "PanelGameRepair";
    public static PanelGameRepair self;
    public Text repairWord;
    public Button btnBack;
    public Button btnRepair;

    /// <summary>
    /// Filled by showDetials on each open; BtnRepair charges repairdata.costNum, so showDetials
    /// must have run first.
    /// </summary>
    CostDatas repairdata;
    RoleType roleType;
    int roleI;

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(delegate
        {
            BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        UiDepth.self.RemovePanelDepthOrder();
    }

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if (self == null)
        {
            var pan = UiMgr.self.GetPanel(panelName);
            if (pan)
            {
                self = pan.GetComponent<PanelGameRepair>();
            }
        }
        self.openPanel(roleType, roleI);
    }

    public void openPanel(RoleType roleType, int roleI)
    {
        this.roleType = roleType;
        this.roleI = roleI;
        gameObject.SetActive(true);
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Every button click plays the back sound before dispatch.
    /// </summary>
    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnRepair.gameObject)
        {
            BtnRepair();
        }
    }

    public void BtnRepair()
    {
        Logment.GetInstance.SendPageLog(false, "修复按钮", "修复");
        var sdata = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
        // When HP already equals MaxHp a tip is shown and nothing is charged.
        if (sdata.Hp == sdata.MaxHp)
        {
            UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
            return;
        }
        // If the charge fails, HP is unchanged and this panel stays open while a gift or purchase
        // panel opens.
        if (LItemManager.Instance.UseItem(2, repairdata.costNum, LogData.Get(LPayReason.P_RoleOp, 41, 1)))
        {
            if (roleType == RoleType.T_Tank)
            {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            }
            else
            {
                Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            }
            GameDataSave.SaveRoleProperty();
            // The panel closes before CheckRepairOther, so the level goal panel starts with this
            // one already hidden.
            exitPanel();
            CheckRepairOther();
        }
        else
        {
            if (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser() || Data.self.isSimulateSpecialUser)
            {
                PanelGiftNoNormal.OpenPanel(51, RoleType.T_Tank, 0, null);
            }
            else
                PanelRMBTips.OpenPanel(51, 41, null);
        }
    }
    public void BtnBack()
    {
        exitPanel();
        CheckRepairOther();
    }

    /// <summary>
    /// Prefers the endless goal panel when it is open, otherwise the normal one; the second
    /// argument is true only for a tank. If neither is open, nothing happens.
    /// </summary>
    void CheckRepairOther()
    {
        if (PanelLevelGoalEndLess.bePanelActive())
        {
            PanelLevelGoalEndLess.self.BtnStart(false, roleType == RoleType.T_Tank ? true : false);
        }
        else if (PanelLevelGoal.bePanelActive())
        {
            PanelLevelGoal.self.BtnStart(false, roleType == RoleType.T_Tank ? true : false);
        }
    }

    //显示详细
    void showDetials()
    {
        repairdata = RoleCostData.self.getRepairCost(0);
        var name = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).name;
        // The prompt says the named role is completely broken and asks whether to spend the cost
        // to repair it to full durability.
        repairWord.text = name + "已经完全破损，\n是否花费" + repairdata.costNum + Constant.self.getObjStr(repairdata.costType) + "修复至满耐久？";
    }
}
