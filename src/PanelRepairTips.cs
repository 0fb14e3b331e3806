/*
 * Shows a role's current durability against its maximum and offers a paid repair whose price
 * depends on the percentage left. openPanel stores the role type and index before activating, and
 * OnEnable then calls showDetials. showDetials reads the save data, fills the HP bar and texts,
 * and looks up the cost. A successful repair fills HP and redraws this panel and any open tank or
 * plane select and upgrade panels. It then saves and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 显示修复弹框
/// </summary>
public class PanelRepairTips : MonoBehaviour
{
    public const string panelName = "PanelrepairTips";
    public static PanelRepairTips self;
    [CNName("显示血量百分比条")]
    public Slider hpSlider;
    public Text nowHpTX;
    public Text maxHpTX;
    public Text costword;
    public Button btnBack;
    public Button btnRepair;
    public Button bgBtn;

    RoleType roleType;
    int roleI;
    /// <summary>
    /// Set only when HP is below max; BtnRepair reads it only after its own full-HP check.
    /// </summary>
    CostDatas costData;

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(bgBtn.gameObject).onClick = OnButtonClick;
    }

    /// <summary>
    /// showDetials relies on roleType and roleI, which openPanel assigns before SetActive(true)
    /// triggers this method.
    /// </summary>
    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        UiMgr.self.PanelAction.Add(delegate
        {
            BtnBack();
        });
        showDetials();
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    void showDetials()
    {
        var sdata = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
        nowHpTX.text = sdata.Hp.ToString();
        maxHpTX.text = sdata.MaxHp.ToString();
        float percent;
        // Computed in float so the ratio isn't truncated: Hp 30 with MaxHp 120 gives 0.25, so the
        // slider sits at a quarter.
        percent = (float)1.0f * sdata.Hp / sdata.MaxHp;
        hpSlider.value = percent;
        if (sdata.Hp == sdata.MaxHp)
        {
            costword.text = "当前耐久已满";
        }
        else
        {
            // The ratio becomes a truncated whole percentage for the cost lookup: 0.257 gives
            // 25.7, which becomes 25.
            costData = RoleCostData.self.getRepairCost((int)(percent * 100));
            WDebug.WLog(costData == null, Constant.self == null);
            costword.text = "是否花费" + costData.costNum + Constant.self.getObjStr(costData.costType) + "修复？";
        }
    }

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if (self == null)
        {
            var pan = UiMgr.self.GetPanel(panelName);
            if (pan)
            {
                self = pan.GetComponent<PanelRepairTips>();
            }
        }
        self.openPanel(roleType, roleI);
    }

    public void openPanel(RoleType type, int roleI)
    {
        roleType = type;
        this.roleI = roleI;
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        // A background click closes the panel only when HP is full; otherwise it is ignored and
        // plays no sound.
        if (go == bgBtn.gameObject)
        {
            var sdata = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
            if (sdata.Hp == sdata.MaxHp)
            {
                BtnBack();
            }
            return;
        }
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

    public void BtnBack()
    {
        exitPanel();
    }

    public void BtnRepair()
    {
        Logment.GetInstance.SendPageLog(false, "修复按钮", "修复");
        var sdata = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
        if (sdata.Hp == sdata.MaxHp)
        {
            UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
            return;
        }
        if (LItemManager.Instance.UseItem(2, costData.costNum, LogData.Get(LPayReason.P_RoleOp, 41, 1)))
        {

            if (roleType == RoleType.T_Tank)
            {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            }
            else
            {
                Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            }
            // Redraws this panel first, then any open selection and upgrade panels so they show
            // the new HP, and only then saves and closes.
            showDetials();
            if (PanelSelectTank.bePanelActive())
                PanelSelectTank.self.showDetials(false);
            if (PanelTankUpdate.bePanelActive())
                PanelTankUpdate.self.showDetials(false);

            if (PanelSelectPlane.bePanelActive())
                PanelSelectPlane.self.showDetials(false);
            if (PanelPlaneUpdate.bePanelActive())
                PanelPlaneUpdate.self.showDetials(false);
            GameDataSave.SaveRoleProperty();
            exitPanel();
        }
        else
        {
            // Because && binds tighter than ||, isSimulateSpecialUser alone selects the gift
            // panel.
            if (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser() || Data.self.isSimulateSpecialUser)
            {
                PanelGiftNoNormal.OpenPanel(51, RoleType.T_Tank, 0, null);
            }
            else
                PanelRMBTips.OpenPanel(51, 41, null);
        }
    }
}
