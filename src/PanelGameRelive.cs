/*
 * Shows a revive prompt when the player's tank or companion plane has died, with game time paused
 * while it is open. openPanel records which roles are dead and picks the one to show. Repair
 * charges the last repairCost entry, or nothing when the tutorial forces a free repair, then
 * restores that role to MaxHp and saves. The panel then switches to the other role if it is still
 * dead, or closes. Back closes the panel and routes to the fail or endless settlement panel.
 * OnEnable and OnDisable push and pop a back handler on UiMgr's PanelAction list and the depth
 * order.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LSDK;

//游戏失败复活面板
public class PanelGameRelive : MonoBehaviour
{
    public const string panelName = "PanelGameRelive";
    public static PanelGameRelive self;
    public Text reliveWordTX;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    public Button btnBack;
    public Button btnRepair;
    public Button btnUpLv;
    public Transform RepairTF;
    public Transform freeRepairTF;

    RoleType roleType;
    PayTypeEnum payType;
    int roleI;
    int costNum;
    /// <summary>
    /// Each flag is set when openPanel finds that role dead and is cleared when the role is revived
    /// or the panel exits; RoleRelive uses them to move on to the other role while either remains
    /// set.
    /// </summary>
    bool beTankDead;
    bool bePlaneDead;
    /// <summary>
    /// True only while the death tutorial forces a free repair; BtnRelive then skips the item
    /// charge.
    /// </summary>
    bool beFreeRepair;

    [CNName("渲染灯光")]
    public GameObject renderLigtht;

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
    }

    /// <summary>
    /// Pauses time and pushes a back handler; OnDisable undoes both and removes the last
    /// PanelAction entry, so this panel's entry must still be on top when it closes.
    /// </summary>
    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(delegate
        {
            BtnBack();
        });
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        UiDepth.self.RemovePanelDepthOrder();
    }

    /// <summary>
    /// False when no instance has been fetched yet or its GameObject is inactive; openPanel uses it
    /// to tell a first open from a repeat call while already shown.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        else return true;
    }

    /// <summary>
    /// Fetches the component from UiMgr the first time and caches it in self for later calls.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            var pan = UiMgr.self.GetPanel(panelName);
            if (pan)
            {
                self = pan.GetComponent<PanelGameRelive>();
            }
        }
        self.openPanel();
    }

    public void openPanel()
    {
        // The flags are set even when the panel is already open, but roleType and roleI are chosen
        // only before activation. Activation happens after both checks, so if both roles are dead
        // on first open the plane block overwrites the tank choice; the plane is shown first and
        // the tank follows after it is revived.
        if (Player.self && Player.self.isDead)
        {
            beTankDead = true;
            if (!bePanelActive())
            {
                roleType = RoleType.T_Tank;
                roleI = Data.self.curPlayerI;
                // The render light is turned on only for chapters that report no real light of
                // their own.
                renderLigtht.SetActive(!ChapterMgr.self.GetChapterHaveRealLight(Data.self.selectChapterI));
            }
        }
        if (FollowC.self && FollowC.self.isDead)
        {
            bePlaneDead = true;
            if (!bePanelActive())
            {
                roleType = RoleType.T_Plane;
                roleI = Data.self.curFollowCI;
            }
        }
        if (!bePanelActive())
        {
            gameObject.SetActive(true);
            GamePanel.self.SetJoySticMove();
        }
        // Cleared on every open so that a free repair is granted only when the tutorial below
        // starts this time.
        beFreeRepair = false;
        if (CameraMgr.self.isSceneStart)
        {
            WDebug.WLogError("场景中运行不进入教学");
            return;
        }
        else if (!TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Dead_UP))
        {
            // The repair becomes free only when the death-upgrade tutorial is unfinished and
            // actually opens.
            if (PanelTeach.OpenPanel(TeachEnum.Teach_Dead_UP, btnUpLv.transform, Data.self.selectChapterI))
            {
                //强制免费修复
                beFreeRepair = true;
                // When the role is already at max level, a second tutorial step points at the
                // repair button instead.
                if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
                    PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, btnRepair.transform, Data.self.selectChapterI);
            }
        }
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        beTankDead = false;
        bePlaneDead = false;
        renderLigtht.SetActive(false);
    }

    void showDetials()
    {
        showSettlePushPay();
        // The cost always comes from the last entry of repairCost, whichever role is shown.
        payType = RoleCostData.self.repairCost[RoleCostData.self.repairCost.Length - 1].costType;
        costNum = RoleCostData.self.repairCost[RoleCostData.self.repairCost.Length - 1].costNum;
        reliveWordTX.text = costNum + Constant.self.getObjStr(payType);
        // In free mode the free-repair group is shown and the paid group and cost text are hidden;
        // otherwise it is the reverse.
        if (beFreeRepair)
        {
            freeRepairTF.gameObject.SetActive(true);
            RepairTF.gameObject.SetActive(false);
            reliveWordTX.gameObject.SetActive(false);
        }
        else
        {
            freeRepairTF.gameObject.SetActive(false);
            RepairTF.gameObject.SetActive(true);
            reliveWordTX.gameObject.SetActive(true);
        }
    }

    void OnButtonClick(GameObject go)
    {
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnRepair.gameObject)
        {
            BtnRelive();
        }
        else if (go == btnUpLv.gameObject)
        {
            BtnUpdate();
        }
    }

    /// <summary>
    /// Closes the panel and opens the endless settlement when Data.self.endlessMode is set,
    /// otherwise the fail panel.
    /// </summary>
    public void BtnBack()
    {
        exitPanel();
        if (!Data.self.endlessMode)
        {
            PanelGameFail.OpenPanel(false);
        }
        else
        {
            PanelEndLessSettle.OpenPanel();
        }
    }

    public void BtnRelive()
    {
        // With isSceneStart set, the else branch revives the tank at once with no charge and no
        // tutorial handling.
        if (!CameraMgr.self.isSceneStart)
        {
            Logment.GetInstance.SendPageLog(false, "修复按钮", "修复");
            // The condition short-circuits: with beFreeRepair set, UseItem is never called and
            // nothing is charged.
            if (beFreeRepair || LItemManager.Instance.UseItem(2, costNum, LogData.Get(LPayReason.P_RoleOp, 40, 1)))
            {
                if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Relive_Free)
                    PanelTeach.self.SetEndTeach(TeachEnum.Teach_Relive_Free);
                RoleRelive();
            }
            else
            {
                // && binds tighter than ||, so isSimulateSpecialUser alone is enough to open the
                // gift panel instead of the purchase tips.
                if (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser() || Data.self.isSimulateSpecialUser)
                {
                    PanelGiftNoNormal.OpenPanel(51, RoleType.T_Tank, 0, delegate { });
                }
                else
                    PanelRMBTips.OpenPanel(51, 40, null);
            }
        }
        else
        {
            //场景中直接复活
            WDebug.WLogError("直接在场景中直接修复");
            Data.self._savePlayers[1].Hp = 5000;
            Player.self.SetRevive();
            beTankDead = false;
            GamePanel.self.GetSkillCD();
            GameDataSave.SaveRoleProperty();
        }
    }

    /// <summary>
    /// Restores the shown role to MaxHp, revives its in-game object, refreshes skill cooldowns and
    /// saves. If a role is still flagged dead the panel stays open for it, with the tank checked
    /// first; otherwise the panel closes. Example: both roles are dead and the plane is revived,
    /// leaving bePlaneDead false and beTankDead true, so roleType becomes T_Tank, roleI becomes
    /// curPlayerI and the details are redrawn.
    /// </summary>
    void RoleRelive()
    {
        if (roleType == RoleType.T_Tank)
        {
            Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            Player.self.SetRevive();
            beTankDead = false;
        }
        else if (roleType == RoleType.T_Plane)
        {
            Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            FollowC.self.Relife();
            bePlaneDead = false;
        }

        GamePanel.self.GetSkillCD();
        GameDataSave.SaveRoleProperty();

        if (beTankDead || bePlaneDead)
        {
            if (beTankDead)
            {
                roleType = RoleType.T_Tank;
                roleI = Data.self.curPlayerI;
            }
            else if (bePlaneDead)
            {
                roleType = RoleType.T_Plane;
                roleI = Data.self.curFollowCI;
            }
            showDetials();
        }
        else
        {
            exitPanel();
        }
    }

    /// <summary>
    /// While the death-upgrade tutorial is showing, the click ends it, opens the upgrade panel in
    /// tutorial mode (third argument true) and chains the free-upgrade tutorial onto that panel's
    /// button.
    /// </summary>
    public void BtnUpdate()
    {
        Logment.GetInstance.SendPageLog(false, "升级按钮", "升级");//添加升级按钮的点击事件
        //按钮点击结束教学
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Dead_UP)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Dead_UP);
            PanelUpdate.OpenPanel(roleType, roleI, true);
            PanelTeach.OpenPanel(TeachEnum.Teach_FreeUp, PanelUpdate.self.btnUpLv.transform, Data.self.selectChapterI);
        }
        else
        {
            PanelUpdate.OpenPanel(roleType, roleI, false);
        }
    }


    /// <summary>
    /// Any roleType other than T_Tank falls through to the plane preview.
    /// </summary>
    void showSettlePushPay()
    {
        if (roleType == RoleType.T_Tank)
        {
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        }
        else
        {
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }
    }
}
