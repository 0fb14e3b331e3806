/*
 * Opens, fills and closes a pausing role panel that runs in either try mode or buy mode, using one
 * script on two panel prefabs. The static OpenPanel picks the prefab by mode and stores its
 * component in self, then calls openPanel to try or PopPanel to buy. Both entry points pause time,
 * record the role, and call showDetials, which sets the price text in buy mode and shows the role
 * model. Button clicks go through OnButtonClick to exitPanel, BtnTry or BtnBuy, and exitPanel
 * resumes time. The buyRole, successPop and successAction fields link the opening call to its
 * later outcome.
 */
using KV;
using LSDK;
using ModelWithFullFunc;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields marked VisibilityWithBool belong to one mode only: the try buttons when BeTryRolePanel is
/// true, the buy buttons and price texts when it is false.
/// </summary>
public class PanelTryUseRole : MonoBehaviour
{
    public const string panelName = "PanelTryUseRole";
    public const string buyPanelName = "PanelBuyRole";

    /// <summary>
    /// Reassigned by OpenPanel from whichever panel UiMgr returns, so it refers to the try panel or
    /// the buy panel, whichever was opened last.
    /// </summary>
    public static PanelTryUseRole self;
    public bool BeTryRolePanel;

    public Transform showRoleParent;
    public Transform RoleShowPanel;//展示角色父
    public RoleShowPanel roleShowPanelTF;

    public Button btnBack;
    [VisibilityWithBool("BeTryRolePanel", true)]
    public Button btnTry_YG;//免广告试用
    [VisibilityWithBool("BeTryRolePanel", true)]
    public Button btnTry_KS;//快手试用
    [VisibilityWithBool("BeTryRolePanel", false)]
    public Button btnBuy_KS;//购买
    [VisibilityWithBool("BeTryRolePanel", false)]
    public Text uiPriceTX_KS;
    [VisibilityWithBool("BeTryRolePanel", false)]
    public Button btnBuy_YG;//购买
    [VisibilityWithBool("BeTryRolePanel", false)]
    public Text uiPriceTX_YG;

    /// <summary>
    /// True while the panel is in buy mode; it decides back-key handling, price display,
    /// back-button visibility and the success popup.
    /// </summary>
    bool buyRole;
    RoleType roleType;
    int roleI;
    /// <summary>
    /// Clicks are ignored until showDetials has run at least once.
    /// </summary>
    bool canClick;
    bool teachTryRole;//在第1章第1关教学了试用后，不必重复教了
    bool successPop;//购买成功是否弹出
    System.Action successAction;
    /// <summary>
    /// False when no panel has been opened yet or the last opened panel is inactive.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Does nothing on a direct start, and refuses try requests (but not buy requests) when InitSet
    /// has beUnTryRole set. The buy flag picks both the prefab and whether openPanel or PopPanel
    /// runs.
    /// </summary>
    public static void OpenPanel(RoleType roleType, int roleI, bool buy, bool successPop, System.Action successAction = null)
    {
        if (Data.self.isDirectStart)
        {
            return;
        }
        if (InitSet.self && InitSet.self.beUnTryRole && !buy)
        {
            return;
        }
        var panelTa = UiMgr.self.GetPanel(buy == false ? panelName : buyPanelName);
        if (panelTa)
        {
            self = panelTa.GetComponent<PanelTryUseRole>();
        }
        if (buy == false)
        {
            self.openPanel(roleType, roleI);
        }
        else
        {
            self.PopPanel(roleType, roleI, buy, successPop, successAction);
        }
    }
    private void Awake()
    {
        if (btnBack)
        {
            EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        }
        if (btnTry_YG)
        {
            EventTriggerListener.Get(btnTry_YG.gameObject).onClick = OnButtonClick;
        }
        if (btnTry_KS)
        {
            EventTriggerListener.Get(btnTry_KS.gameObject).onClick = OnButtonClick;
        }
        if (btnBuy_YG)
        {
            EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        }
        if (btnBuy_KS)
        {
            EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
        }
        // When no RoleShowPanel is assigned, clones the RoleShowPanel prefab under showRoleParent;
        // passing false to SetParent keeps local values, so it is then centred at the local
        // origin.
        if (roleShowPanelTF == null)
        {
            Transform fishPrefab = Instantiate(RoleShowPanel);
            roleShowPanelTF = fishPrefab.GetComponent<RoleShowPanel>();
            roleShowPanelTF.transform.SetParent(showRoleParent, false);
            roleShowPanelTF.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Pushes a back-key handler onto UiMgr.PanelAction that closes the panel only in buy mode, so
    /// the back key leaves the try panel open.
    /// </summary>
    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);

        //addKeyboarBackAction
        UiMgr.self.PanelAction.Add(() =>
        {
            if (buyRole)
            {
                exitPanel();
            }
        });
    }
    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        // Pops the last entry, on the assumption that the handler added in OnEnable is still on
        // top of the list.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }
    /// <summary>
    /// 打开试用角色界面
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    public void openPanel(RoleType roleType, int roleI)
    {
        // Leaves without opening when the role is the one in use, or when it has been offered for
        // trial before (beTry nonzero) and GameDataSave reports it as owned.
        if (roleType == RoleType.T_Tank)
        {
            if (roleI == Data.self.curPlayerI)
            {
                return;
            }
            if (Data.self._savePlayers[roleI].beTry != 0 && GameDataSave.BeHas(roleType, roleI))
            {
                return;
            }
        }
        if (roleType == RoleType.T_Plane)
        {
            if (roleI == Data.self.curFollowCI)
            {
                return;
            }
            if (Data.self._saveFollowC[roleI].beTry != 0 && GameDataSave.BeHas(roleType, roleI))
            {
                return;
            }
        }
        // For tank index 5, the TryRole1 tutorial is tried first; if PanelTeach opens it, this
        // call shows nothing and teachTryRole blocks the tutorial until exitPanel clears the flag.
        if (teachTryRole == false)
        {
            if (roleType == RoleType.T_Tank)
            {
                if (roleI == 5)
                {
                    if (PanelTeach.OpenPanel(TeachEnum.Teach_TryRole1, null, Data.self.selectChapterI))
                    {
                        teachTryRole = true;
                        return;
                    }
                }
            }
        }
        buyRole = false;
        TimeScale.SetPause(true);
        gameObject.SetActive(true);
        this.roleType = roleType;
        this.roleI = roleI;

        showDetials();

        // Counts each time the trial is offered and saves it, which feeds the beTry check at the
        // top on later calls.
        if (roleType == RoleType.T_Tank)
        {
            Data.self._savePlayers[roleI].beTry++;
        }
        else if (roleType == RoleType.T_Plane)
        {
            Data.self._saveFollowC[roleI].beTry++;
        }
        GameDataSave.SaveRoleProperty();

        // Points the tutorial finger at the try button that fits the ShowBtUI setting: the KS
        // button when it is true, otherwise the YG button.
        if (AldeniaManager.GetInstance.ShowBtUI)
        {
            PanelTeach.self.SetFreeTeach(btnTry_KS.transform, Vector3.zero, true, TeachFingerDic.F_RightUp);
        }
        else
        {
            PanelTeach.self.SetFreeTeach(btnTry_YG.transform, Vector3.zero, true, TeachFingerDic.F_RightUp);
        }
    }
    /// <summary>
    /// 弹出购买界面
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <param name="buy">使用购买界面</param>
    public void PopPanel(RoleType roleType, int roleI, bool buy, bool successPop, System.Action successAction = null)
    {
        // Skips the ownership and current-role checks that openPanel makes, and keeps successPop
        // and successAction for BtnBuy and exitPanel to use.
        TimeScale.SetPause(true);
        gameObject.SetActive(true);
        this.roleType = roleType;
        this.roleI = roleI;
        buyRole = true;
        this.successPop = successPop;
        this.successAction = successAction;

        showDetials();
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);
        TimeScale.SetPause(false);

        // Opens the success panel after closing only when this was a buy panel opened with
        // successPop set; try panels never trigger it.
        if (buyRole && successPop)
        {
            PanelGameSuccess.OpenPanel(false);
        }

        teachTryRole = false;
    }
    /// <summary>
    /// Hides the back button in try mode, so the player must use a try button to leave the panel.
    /// </summary>
    void showDetials()
    {
        if (!buyRole && btnBack)
        {
            btnBack.gameObject.SetActive(false);
        }

        int itemId = ItemID.GetRoleItemID(roleType, roleI);
        if (buyRole)
        {
            // Price text is set only when a pay config exists and its RMB price is nonzero;
            // otherwise the labels keep their previous text. The KS label copies the YG label
            // text.
            LPayItem payConfigItem = PaymentConfig.GetPayConfigItem(itemId, 1, DealPayReason.LessPurchase, true);
            if (payConfigItem != null)
            {
                if (buyRole && payConfigItem.priceInRMB != 0)
                {
                    if (uiPriceTX_YG)
                    {
                        uiPriceTX_YG.text = "花费" + payConfigItem.priceInRMB + "元购买" + LItemManager.Instance.GetItem(itemId).name;
                    }
                    if (uiPriceTX_KS)
                    {
                        uiPriceTX_KS.text = uiPriceTX_YG.text;
                    }
                }
            }
            else
            {
                Debug.LogError("没有角色购买计费信息:" + LItemManager.Instance.GetItem(itemId).name);
            }
        }

        if (roleShowPanelTF)
        {
            roleShowPanelTF.ShowRolePanel(roleType, roleI);
        }

        canClick = true;
    }

    string GetPrice(int priceNum)
    {
        string str = string.Empty;

        switch (priceNum)
        {
            case 10:
                str = "十";
                break;
            case 15:
                str = "十五";
                break;
            case 20:
                str = "二十";
                break;
        }

        return str;
    }

    void OnButtonClick(GameObject go)
    {
        if (!canClick)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (btnBack != null && go == btnBack.gameObject)
        {
            exitPanel();
        }
        else if (btnTry_YG != null && go == btnTry_YG.gameObject)
        {
            BtnTry();
        }
        else if (btnTry_KS != null && go == btnTry_KS.gameObject)
        {
            BtnTry();
        }
        else if (btnBuy_YG != null && go == btnBuy_YG.gameObject)
        {
            BtnBuy();
        }
        else if (btnBuy_KS != null && go == btnBuy_KS.gameObject)
        {
            BtnBuy();
        }
    }
    /// <summary>
    /// Closes the panel first, which resumes time, and then applies the trial. A tank swaps the
    /// controlled player, with its own background music for role 4 in chapter index 0. A plane
    /// spawns a new follower, with the fly panel for role 4 in fly mode.
    /// </summary>
    public void BtnTry()
    {
        exitPanel();

        Data.self.UpdateGamePlayRoleHp();

        if (roleType == RoleType.T_Tank)
        {
            WDebug.WLog("玩家失控_PanelTryUseRole");
            Player.self.IsDisControl = true;
            ChapterMgr.self.SwitchPlayer();
            if (Data.self.selectChapterI == 0 && roleI == 4)
            {
                SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Try);
            }
        }
        else if (roleType == RoleType.T_Plane)
        {
            Data.self.CreatNewPlane(roleI);
            if (roleI == 4 && Data.self.beFlyModel)
            {
                GamePanel.self.SetFlyPanel(true);
            }
        }

        // Turns off the finger guide set in openPanel.
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);

    }
    /// <summary>
    /// On success, closes the panel and then runs the caller's successAction; the failure callback
    /// is empty, so the panel stays open for another attempt.
    /// </summary>
    public void BtnBuy()
    {
        Data.self.unLockGameRoleBuy(roleType, roleI, () => { exitPanel(); if (successAction != null) successAction(); }, () => { });
    }


}
