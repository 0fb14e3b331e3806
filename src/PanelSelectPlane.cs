/*
 * Drives the plane-selection screen: it opens with a chosen role, cycles roles with animated
 * slides, and sends start and back to the chapter or tank screens. A single instance is cached in
 * the static self, which OpenPanel fills from UiMgr on first use. The selected role index lives in
 * Data.self.curFollowCI and is saved whenever it changes. canClick is false during camera moves
 * and slide coroutines, so left, right and tap input is ignored then. OnEnable pushes a back
 * action onto UiMgr.self.PanelAction and OnDisable pops the last entry, so the two must stay
 * paired.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

// 选择飞机界面
public class PanelSelectPlane : MonoBehaviour {
    public const string panelName = "PanelSelectPlane";
    public static PanelSelectPlane self;
    public SpriteNumber powerNums;              // 防御、速度、子弹、破坏力
    public SortCompent sortCompent;
    public SelectPoint selectPoints;            // 页数选项标志
    public PlaneBtnContrl planeBtnContrl;       // 按钮集合
    public SlideEventTrigger slideEventTrigger; // 触摸左右移动
    public Transform btnStartTF;                // 开始按钮
    [System.NonSerialized]
    public bool showSelectChapter;              // 是否显示 选择章节

    [System.NonSerialized]
    public bool canClick;                   // 能否点击，动画过程中，无法点击
    private int pushRoleI;
    private Vector3 initStartScale;

    [CNName("飞机大礼包按钮")]
    public GameObject panelBtnUI;

    public static bool bePanelActive()
    {
        // Returns true only when the cached instance exists and its own GameObject is active; the
        // activity of parent objects is not checked.
        if (self == null || !self.gameObject.activeSelf)
            return false;
        else
            return true;
    }

    public static void OpenPanel(bool showSelectChapter, bool showproperty, bool bebacktank, bool isFromCJXD = false)
    {
        if (self == null)
        {
            // The component is looked up through UiMgr only while self is unset; later calls reuse
            // the cached instance.
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
                self = panel.GetComponent<PanelSelectPlane>();
        }

        self.openPanel(showSelectChapter, showproperty, bebacktank, isFromCJXD);
    }

    void Awake()
    {
        // Swipes map to BtnLeft and BtnRight and a tap maps to BtnClickRole, and each of those
        // checks canClick first.
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        // The scale set in the scene is stored once here, so OnEnable always scales from it and
        // repeated enables do not compound the 0.8 factor.
        initStartScale = btnStartTF.localScale;
    }

    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });         // 加入返回事件
        UiDepth.self.SetPanelDepthOrder(gameObject);
        float screen = Tool.GetScreen();
        // If Tool.GetScreen() returns 1.5, the start button gets 0.8 times its initial scale; any
        // value of 1.68 or more restores the initial scale.
        if (screen < 1.68f)
        {
            btnStartTF.localScale = initStartScale * 0.8f;
        }
        else
        {
            btnStartTF.localScale = initStartScale;
        }
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        // Removes the last back action on the assumption that this panel's entry is on top; the
        // count check avoids RemoveAt on an empty list.
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);      // 移除返回事件
    }

    public void openPanel(bool showSelectChapter, bool showproperty, bool bebacktank, bool isFromCJXD)
    {
        if (!showproperty)
        {
            // The local pushRoleI hides the field of the same name, and the field is set only in
            // the first branch. For example, if GetPushRole returns 3 and plane 2 is not owned,
            // then curFollowCI and the field both become 2, and showDetials later points the
            // teaching finger at the unlock button for that plane.
            int pushRoleI = Constant.self.GetPushRole(RoleType.T_Plane, GameDataSave.GetPassChapterI() + 2);
            if (pushRoleI != -1 && !GameDataSave.BeHas(RoleType.T_Plane, pushRoleI - 1))
            {
                Data.self.curFollowCI = pushRoleI - 1;
                Data.self.SetSaveData();
                this.pushRoleI = pushRoleI - 1;
            }
            else if (Data.self.beChangeRole2)
            {
                pushRoleI = Data.self.GetBestRole(RoleType.T_Plane);
                Data.self.beChangeRole2 = false;
                Data.self.curFollowCI = pushRoleI;
                Data.self.SetSaveData();
            }
        }

        gameObject.SetActive(true);
        this.showSelectChapter = showSelectChapter;
        // When coming back from the tank screen, input stays locked until the camera move's
        // callback runs. ShowChangeRoles already animates the model, so showDetials is called with
        // false to avoid a second switch.
        if (bebacktank)
        {
            canClick = false;
            PanelCarport.self.setCameraMoveChange(CameraMoveType.飞机界面, () =>
            {
                canClick = true;
            });
            PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);         // 动画显示角色切换
            showDetials(false);
        }
        else
        {
            PanelCarport.self.SetPortCamera(true);
            PanelCarport.self.ReturnTankOrPanelPanel(false);
            // When showproperty is true, the role model is not switched again; when it is false,
            // the model is refreshed for the current index.
            showDetials(showproperty ? false : true);        // 是否显示之前界面
            canClick = true;
        }

        // GetPassChapterI() + 1 == 0 means it returned -1; in that case the teaching finger points
        // at the start button.
        if (GameDataSave.GetPassChapterI() + 1 == 0)
        {
            PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        // ShowPushGift is skipped when isFromCJXD is true.
        if (!isFromCJXD)
            ShowPushGift();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    // 显示属性，change为是否换角色
    public void showDetials(bool change)
    { 
        // Refreshes the sort display, the optional model switch, the page dots and the buttons for
        // Data.self.curFollowCI, then updates the teaching finger and the gift button.
        sortCompent.showSort(RoleType.T_Plane, Data.self.curFollowCI);

        if (change)
            PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);

        selectPoints.setPointIndex(Data.self.curFollowCI);

        // Passing false makes PlaneBtnContrl show the upgrade button for owned planes even at max
        // level.
        planeBtnContrl.showBtn(false);

        // Once GetPassChapterI() is 0 or more, the finger points at unlock only while the plane
        // chosen in openPanel is selected; for any other plane the finger is cleared.
        if (GameDataSave.GetPassChapterI() + 1 > 0)
        {
            if (pushRoleI == Data.self.curFollowCI)
            {
                PanelTeach.self.SetFreeTeach(planeBtnContrl.btnUnLock.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
            }
            else
                PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        }
        ShowPanelBtn();
    }

    public void BtnBack()
    {
        if (showSelectChapter)
        {
            Logment.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        }
        else
        {
            Logment.GetInstance.SendPageLog(false, "返回按钮", "熊大坦克选择界面");
        }
        exitPanel();

        if (showSelectChapter)
        {
            // Before returning to chapter select, an unowned selection is replaced by
            // GetRoleILock's result. The other path reopens tank select with bebacktank true, so
            // that panel runs its camera-move branch.
            if (!GameDataSave.BeHas(RoleType.T_Plane, Data.self.curFollowCI))
            {
                Data.self.curFollowCI = Data.self.GetRoleILock(RoleType.T_Plane);
            }
            PanelSelectChapter.OpenPanel(false);
            PanelCarport.self.SetPortCamera(false);
        }
        else
            PanelSelectTank.OpenPanel(false, false, true, false);
    }

    public void BtnStart(bool showTip)
    {
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        // With showTip true and an unowned plane, this runs a purchase flow and returns without
        // leaving the panel; otherwise it goes straight to chapter select.
        if (showTip && !GameDataSave.BeHas(RoleType.T_Plane, Data.self.curFollowCI))
        {
            // The purchase flow needs internet access and JudgeChannel() to be false; otherwise
            // the selection falls back to plane 0 and a tip is shown.
            if (AldeniaManager.GetInstance.GetIsHaveInternet() && !AldeniaManager.GetInstance.JudgeChannel())
            {
                Logment.GetInstance.SendPageLog(false, "开始", "单角色购买界面");
                int curFollowcI = Data.self.curFollowCI;
                RoleCost roleCost = RoleCostData.self.buyPlaneCost[curFollowcI];

                //判断是人民币购买还是道具购买角色
                if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB)
                {
                    // Because && binds tighter than ||, this reads as (not forced-validate channel
                    // and special user) or isSimulateSpecialUser.
                    if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && (Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser))      // 特殊用户
                    {
                        PanelTryUseRole.OpenPanel(RoleType.T_Plane, curFollowcI, true, false, null);
                    }
                    else
                        PanelBuyRoleTips.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
                }
                else if (roleCost.buyRoleCost.costType == PayTypeEnum.Diamond)
                {
                    PayTypeEnum dealType = roleCost.buyRoleCost.costType;
                    int costnums = roleCost.buyRoleCost.costNum;
                    // When the diamond balance covers costNum, the normal buy-tips panel opens;
                    // otherwise a gift panel or the buy tips are offered.
                    if (Payment.GetInstance.GetIsEnough(ItemID.GetPayTypeItemId(dealType), costnums))
                    {
                        PanelBuyRoleTips.OpenPanel(RoleType.T_Plane, curFollowcI);
                    }
                    else
                    {
                        // Inside this branch dealType is already Diamond, so giftId comes out as
                        // 53.
                        int giftId = (dealType == PayTypeEnum.Diamond ? 53 : 51);    // 钻石支付 53，钻石券支付 51
                        int commodityID = ItemID.GetRoleItemID(RoleType.T_Plane, curFollowcI);

                        if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && (Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser))      // 特殊用户
                        {
                            PanelGiftNoNormal.OpenPanel(giftId, RoleType.T_Tank, 0, () =>
                            {
                                // The callback spends the items and grants the plane only if
                                // UseItem succeeds.
                                if (LItemManager.Instance.UseItem((int)ItemID.GetPayTypeItemId(dealType), costnums, LogData.Get(LPayReason.PayRoleFetter, commodityID, 1, -1)))
                                {
                                    GameDataSave.BuyRole(RoleType.T_Plane, curFollowcI);
                                }
                            });
                        }
                        else
                            PanelBuyRoleTips.OpenPanel(RoleType.T_Plane, curFollowcI);
                    }
                }
            }
            else//没有网
            {
                // With no network, the selection resets to plane 0 and the details are refreshed
                // with a model switch before the tip is shown.
                Data.self.curFollowCI = 0;
                showDetials(true);
                UiMgr.self.panelShowTips.ShowWordTips("尚未购买当前角色");
            }


            return;
        }
        else
        {
            Logment.GetInstance.SendPageLog(false, "开始", "关卡界面");
            exitPanel();
            PanelCarport.self.SetPortCamera(false);
            PanelSelectChapter.OpenPanel(false);
        }
    }

    public void BtnLeft()      // <<
    {
        if (!canClick)
            return;
        // The index wraps: stepping left from 0 goes to Data.MaxFollowC - 1.
        Data.self.curFollowCI--;
        if (Data.self.curFollowCI < 0)
        {
            Data.self.curFollowCI = Data.MaxFollowC - 1;
        }
        changeRoleShow(false);
    }

    public void BtnRight()     // >>
    {
        if (!canClick)
            return;
        // Stepping right from MaxFollowC - 1 wraps back to 0.
        Data.self.curFollowCI++;
        if (Data.self.curFollowCI >= Data.MaxFollowC)
        {
            Data.self.curFollowCI = 0;
        }
        changeRoleShow(true);
    }
    public void BtnFindTreasure()
    {
        Logment.GetInstance.SendPageLog(false, "寻宝", "寻宝界面");
        PanelLucky.OpenPanel();
    }
    public void BtnVip()
    {
        Logment.GetInstance.SendPageLog(false, "VIP", "双vip界面");
        PanelVip.OpenPanel(false);
    }

    public void BtnClickRole()
    {
        if (!canClick)
            return;

        PanelCarport.self.planeCarport.ShowSpecialAni();
    }

    void changeRoleShow(bool right)
    {
        // Locks input first so that a second swipe cannot start another slide before
        // roleShowMoveAni clears canClick.
        canClick = false;
        Data.self.SetSaveData();
        StartCoroutine(roleShowMoveAni(right));
    }

    /// <summary>
    /// A right step slides the old model out to the left, waits 0.3 s, refreshes the details,
    /// slides the new model in from the right, waits 0.4 s and unlocks. Input is therefore blocked
    /// for about 0.7 s.
    /// </summary>
    IEnumerator roleShowMoveAni(bool right)
    {
        if (right)
            PanelCarport.self.planeCarport.moveLeftOutRoles();
        else
            PanelCarport.self.planeCarport.moveRightOutRoles();
        yield return new WaitForSeconds(0.3f);

        showDetials(true);
        if (right)
            PanelCarport.self.planeCarport.moveRightInRoles();
        else
            PanelCarport.self.planeCarport.moveLeftInRoles();
        yield return new WaitForSeconds(0.4f);
        canClick = true;
    }

    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectPlane);
    }

    public void BtnBuyPanelGift()
    {
        PanelGiftRole2WD.OpenPanel(false, null);
    }

    void ShowPanelBtn()
    {
        // The gift button is visible only while PanelGiftRole2WD.CheckBuy() returns false.
        panelBtnUI.SetActive(!PanelGiftRole2WD.CheckBuy());
    }
}
