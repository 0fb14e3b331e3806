/*
 * Drives the tank selection screen. It browses roles with the left and right buttons or swipes,
 * and slides the carport models to match. It also sends the player to purchase flows for roles
 * they don't own, and leads back to chapter select, the main menu or plane selection. The static
 * OpenPanel finds the panel lazily and chooses the starting role, a pushed unlock or the best
 * owned role. canClick gates all browsing input and stays false while entry or slide animations
 * run. Data.self.curPlayerI is the shared selection index, and every change to it is saved.
 */
using UnityEngine;
using System.Collections;
using LSDK;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

public class PanelSelectTank : MonoBehaviour {

    public const string panelName = "PanelSelectTank";
    public static PanelSelectTank self;

    public SpriteNumber powerNums;
    public SortCompent sortCompent;
    public TanksBtnCntrl tanksBtnContrl;//坦克按钮
    public SelectPoint selectPoints;
    public SlideEventTrigger slideEventTrigger;
    public Transform btnStartTF;

    [System.NonSerialized]
    public bool showSelectChapter;

    [System.NonSerialized]
    public bool canClick;
    
    /// <summary>
    /// Index of the role last pushed for unlocking; it keeps its default 0 until openPanel finds a
    /// push role, and showDetials compares it to the selection to place the teaching finger.
    /// </summary>
    private int pushRoleI;

    private Vector3 initStartScale;//初始开始按钮的缩放

    [CNName("购买人物大礼包按钮", false)]
    public GameObject playerBtnUI;
    [CNName("包月礼包按钮图标", false)]
    public UnityEngine.UI.Image monthGiftImg;

    void Awake()
    {
        // Swipe left, swipe right and tap on the slide area reuse the button handlers, so they
        // share the canClick gate.
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        initStartScale = btnStartTF.localScale;
        ShowMonthGiftBtn();//包月礼包显示
    }

    void OnEnable()
    {
        // Pushes this panel's back handler onto the UiMgr stack; OnDisable pops the last entry, so
        // panels must close in reverse order of opening for the pairs to match.
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });

        UiDepth.self.SetPanelDepthOrder(gameObject);
        // Input stays blocked until openPanel either enables it directly or schedules it after the
        // camera move.
        canClick = false;

        float rat = Tool.GetScreen();
        // Narrow screens shrink the start button to 80 percent, e.g. a value of 1.6 from
        // Tool.GetScreen scales it by 0.8, while 1.78 keeps the scale from Awake.
        if (rat < 1.68)
            btnStartTF.localScale = initStartScale * 0.8f;
        else
            btnStartTF.localScale = initStartScale;
    }

    void OnDisable()
    {
        if(UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

        UiDepth.self.RemovePanelDepthOrder();
    }

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;

        return true;
    }
    public static void OpenPanel(bool showSelectChapter, bool showproperty, bool bebackplane,bool isFromCJXDGift = false)
    {
        if (self == null)
        {
            // The first call resolves the instance through UiMgr; later calls reuse the cached
            // self.
            Transform curPanel = UiMgr.self.GetPanel(panelName);
            if (curPanel)
                self = curPanel.GetComponent<PanelSelectTank>();
        }
        self.openPanel(showSelectChapter, showproperty, bebackplane,isFromCJXDGift);
    }
    public void openPanel(bool showSelectChapter, bool showproperty, bool bebackplane,bool isFromCJXD)
    {
        gameObject.SetActive(true);
        if (!showproperty)
        {
            // The push lookup uses passed chapter index + 2 and returns a 1-based role number, or
            // -1 for none. A pushed role the player doesn't own becomes the selection, e.g.
            // pushRole 3 selects index 2.
            int pushRole = Constant.self.GetPushRole(RoleType.T_Tank, GameDataSave.GetPassChapterI() + 2);
            if (pushRole != -1 && !GameDataSave.BeHas(RoleType.T_Tank, pushRole - 1))
            {
                pushRoleI = pushRole - 1;
                Data.self.curPlayerI = pushRole - 1;
                Data.self.SetSaveData();
            }
            else if (Data.self.beChangeRole1)
            {
                // Without a push role, the beChangeRole1 flag switches once to the best tank role
                // and is cleared, so later opens keep the player's choice.
                int maxI = Data.self.GetBestRole(RoleType.T_Tank);
                Data.self.curPlayerI = maxI;
                Data.self.beChangeRole1 = false;
                Data.self.SetSaveData();
            }
        }
        this.showSelectChapter = showSelectChapter;
        if (bebackplane)
        {
            // When arriving from the plane screen, the role swap waits for the camera move to
            // finish. This is why showDetials runs with false here, and clicks open 0.5 seconds
            // after the callback.
            PanelCarport.self.setCameraMoveChange(CameraMoveType.坦克界面, () =>
            {

                PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
                if (Data.self.curPlayerI == Data.MaxPlayer)
                    PanelCarport.self.tankCarport.moveRightInRoles();
                Tool.SetCoroutine(this, () => { canClick = true; }, 0.5f, false);

            });
            showDetials(false);
        }
        else
        {
            // Without the camera move, the role was already placed by showDetials(true) below, so
            // input opens at once.
            PanelCarport.self.SetPortCamera(true);//始终开启渲染摄像机
            PanelCarport.self.ReturnTankOrPanelPanel(true);
            showDetials(true);
            canClick = true;
            if (Data.self.curPlayerI == Data.MaxPlayer && !showproperty)
                PanelCarport.self.tankCarport.moveRightInRoles();
        }

        // A passed chapter index of -1 means no chapter is cleared yet, so the tutorial finger
        // points at the start button.
        if (GameDataSave.GetPassChapterI() + 1 == 0)
            PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        // Opening from the hero gift flow skips the push gift box, so it doesn't stack on top of
        // that gift.
        if (!isFromCJXD)//不是从赠送英雄进入的
            ShowPushGift();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }
    public void showDetials(bool change) {
        sortCompent.showSort(RoleType.T_Tank, Data.self.curPlayerI);
        if (change)
            PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
        // Passes false here, while PanelTankUpdate passes true for the same controller.
        tanksBtnContrl.showBtn(false);
        selectPoints.setPointIndex(Data.self.curPlayerI);

        // Once a chapter is passed, the finger points at the unlock button only while the pushed
        // role is selected; otherwise any finger is cleared.
        if (GameDataSave.GetPassChapterI() + 1 > 0)
        {
            if (pushRoleI == Data.self.curPlayerI)
                PanelTeach.self.SetFreeTeach(tanksBtnContrl.btnUnLock.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
            else
                PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        }

        ShowPlayerBtn();
    }

    public void BtnBack()
    {
        WDebug.WLog(new object[]{"熊大机甲界面返回按钮"});
        if (showSelectChapter)
            Logment.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        else
            Logment.GetInstance.SendPageLog(false, "返回按钮", "开始界面");
        exitPanel();
        if (showSelectChapter)
        {
            
            // Chapter select needs an owned role, so an unowned selection falls back to the index
            // from GetRoleILock before leaving.
            if(!GameDataSave.BeHas(RoleType.T_Tank, Data.self.curPlayerI)){
                Data.self.curPlayerI = Data.self.GetRoleILock(RoleType.T_Tank);
            }
            PanelSelectChapter.OpenPanel();
        }
        else
        {
            PanelMainMenu.OpenPanel();
        }
        // The carport camera is switched off on both exits because neither target screen shows the
        // carport.
        PanelCarport.self.SetPortCamera(false);
    }
    public void BtnStart(bool showTip)
    {
        // Any tutorial finger is cleared first, whatever path the press takes.
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        if (showTip)
        {
            // Only with showTip is ownership checked. An unowned role never proceeds to the next
            // screen: each branch below opens a purchase or notice flow, or does nothing if the
            // cost type is neither RMB nor Diamond, and then returns.
            if (!GameDataSave.BeHas(RoleType.T_Tank, Data.self.curPlayerI))
            {
                if (AldeniaManager.GetInstance.GetIsHaveInternet())
                {
                    // When JudgeChannel is true, purchase is not offered: the selection resets to
                    // role 0 with a notice, as in the offline case.
                    if (AldeniaManager.GetInstance.JudgeChannel())
                    {
                        Data.self.curPlayerI = 0;
                        showDetials(true);
                        UiMgr.self.panelShowTips.ShowWordTips("尚未购买当前角色");
                        return;
                    }
                    Logment.GetInstance.SendPageLog(false, "开始", "单角色购买界面");
                    int curPlayer = Data.self.curPlayerI;
                    // The cost table is indexed by the current role index, so it needs an entry
                    // for every tank role.
                    RoleCost unLockCost = RoleCostData.self.buyTankCost[curPlayer];
                    if (unLockCost.buyRoleCost.costType == PayTypeEnum.RMB)
                    {
                        // Special users (outside force-validated channels), or the simulated flag,
                        // get the try-use panel; everyone else gets the buy prompt.
                        if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser)
                        {
                            PanelTryUseRole.OpenPanel(RoleType.T_Tank, curPlayer, true, false, null);
                        }
                        else
                        {
                            PanelBuyRoleTips.OpenPanel(RoleType.T_Tank, curPlayer);
                        }
                    }
                    else if(unLockCost.buyRoleCost.costType == PayTypeEnum.Diamond)
                    {
                        PayTypeEnum  costType = unLockCost.buyRoleCost.costType;
                        int costnums = unLockCost.buyRoleCost.costNum;
                        if(Payment.GetInstance.GetIsEnough(ItemID.GetPayTypeItemId(costType), costnums)){
                            PanelBuyRoleTips.OpenPanel(RoleType.T_Tank, curPlayer);
                        }else{
                            // A user short of diamonds who counts as special is offered gift 53.
                            // The gift callback spends the diamond cost and buys the role only if
                            // UseItem succeeds.
                            int giftId = costType == PayTypeEnum.Diamond ? 53 : 51;
                            int itemid = ItemID.GetRoleItemID(RoleType.T_Tank,curPlayer);
                            if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser)
                            {
                                PanelGiftNoNormal.OpenPanel(giftId, RoleType.T_Tank, 0,()=>{
                                    if(LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(costType),costnums,LogData.Get(LPayReason.RmPurchaseItem,itemid,1,-1)))
                                        GameDataSave.BuyRole(RoleType.T_Tank, curPlayer);
                                });
                            }
                            else
                            {
                                PanelBuyRoleTips.OpenPanel(RoleType.T_Tank, curPlayer);
                            }
                        }
                    }
                }
                else
                {
                    Data.self.curPlayerI = 0;
                    showDetials(true);
                    UiMgr.self.panelShowTips.ShowWordTips("尚未购买当前角色");
                }
                return;
            }
        }

        // Reached when the role is owned or showTip is false; the log names the next screen before
        // the panel closes.
        if (showSelectChapter)
        {
            WDebug.WLog(new object[]{"SendPageLog_1"});
            WDebug.WLog(new object[]{AldeniaManager.GetInstance == null});
            Logment.GetInstance.SendPageLog(false, "坦克选择界面", "关卡界面");
        }
        else
        {
            WDebug.WLog(new object[]{"SendPageLog_1"});
            WDebug.WLog(new object[]{AldeniaManager.GetInstance == null});
            Logment.GetInstance.SendPageLog(false, "坦克选择界面", "熊二飞机选择界面");
        }
        exitPanel();
        if (showSelectChapter)
        {
            PanelSelectChapter.OpenPanel();
            PanelCarport.self.SetPortCamera(false);
        }
        else
        {
            // Without a chapter to return to, the flow continues to plane selection, which keeps
            // using the carport camera.
            PanelSelectPlane.OpenPanel(false, false, true, false);
        }
    }
    public void BtnLeft()
    {
        if (!canClick)
            return;
        // Index wraps around: Left from 0 gives MaxPlayer - 1, and Right from MaxPlayer - 1 gives
        // 0.
        Data.self.curPlayerI--;
        if (Data.self.curPlayerI < 0)
            Data.self.curPlayerI = Data.MaxPlayer - 1;
        changeRoleShow(false);
    }
    public void BtnRight()
    {
        if (!canClick)
            return;
        Data.self.curPlayerI++;
        if (Data.self.curPlayerI >= Data.MaxPlayer)
            Data.self.curPlayerI = 0;
        changeRoleShow(true);
    }
    public void BtnFindTreasure() {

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
        PanelCarport.self.tankCarport.ShowSpecialAni();
    }

    void changeRoleShow(bool right)
    {
        // Locks input and saves the new index before the slide coroutine starts, so rapid presses
        // can't overlap slides.
        canClick = false;
        Data.self.SetSaveData();
        StartCoroutine(roleShowMoveAni(right));
    }

    /// <summary>
    /// Going right, the old model exits left and the new one enters from the right, and the reverse
    /// going left. The model swap in showDetials happens during the 0.3 second gap while the
    /// carport is off-screen. Input reopens 0.8 seconds after the slide-in starts.
    /// </summary>
    IEnumerator roleShowMoveAni(bool right)
    {
        if (right)
            PanelCarport.self.tankCarport.moveLeftOutRoles();
        else
            PanelCarport.self.tankCarport.moveRightOutRoles();
        yield return new WaitForSeconds(0.3f);
        showDetials(true);
        if (right)
            PanelCarport.self.tankCarport.moveRightInRoles();
        else
            PanelCarport.self.tankCarport.moveLeftInRoles();

        yield return new WaitForSeconds(0.8f);
        canClick = true;
    }

    private void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank);
    }

    //卡牌
    public void ShowCardPanel()
    {
        exitPanel();
        UiMgr.self.OpenPanel("CardPanel2", () =>
        {
            int cardId = MyDataSup.GetNotRewardCard(UDataSupport.Instance);
            // A lookup result of 0 means no unrewarded card, so the panel falls back to card 1001.
            CardPanel2.CurShowCardID = cardId == 0 ? 1001 : cardId;
        });
    }

    //同伴
    public void ShowPartnerPanel()
    {
        exitPanel();
        // Switches from the carport scene to the partner scene before the partner panel opens.
        PanelCarport.self.SetPortCamera(false);
        PartnerPort.self.SetPartnerScene(true);
        UiMgr.self.OpenPanel("PartnerPanel", null);
    }

    //人物礼包
    public void BuyPlayerGift()
    {
        exitPanel();
        //赠送英雄礼包
        PanelGiftRole1CJ.OpenPanel(false, null, () => {
            OpenPanel(false, false, false,true);
        });        
    }
    //购买人物礼包界面显示(英雄界面)
    private void ShowPlayerBtn()
    {
        // The gift button is hidden once CheckBuy reports the gift bought.
        playerBtnUI.SetActive(!PanelGiftRole1CJ.CheckBuy());
    }
    //打开包月礼包
    public void OpenMonthGiftPanel()
    {
        UiMgr.self.OpenPanel("MonthGiftPanel");
    }
    //打开奖励界面
    public void OpenRewardPanel()
    {
        UiMgr.self.OpenPanel("ShowGet_Window", () => {
            ItemRewardWindow.isShowItem = false;
            ItemRewardWindow.curCardID = 1001;
        });
    }
    private void ShowMonthGiftBtn()
    {
        //包月礼包屏蔽
        //中国电信
        if (LPayment.Instance.paySDK.IsCTCard || LChannelID.IsCT)
        {
            monthGiftImg.transform.parent.gameObject.SetActive(false);
            return;
        }

        if (!AldeniaManager.GetInstance.GetIsHaveInternet() || !LMonthGiftManager.GetHasMonthGift())
        {
            monthGiftImg.transform.parent.gameObject.SetActive(false);
            return;
        }

        // Only CM or CU cards switch the button on; for any other card it keeps its existing
        // active state. The sprite is set either way.
        if (LPayment.Instance.paySDK.IsCMCard || LPayment.Instance.paySDK.IsCUCard)
            monthGiftImg.transform.parent.gameObject.SetActive(true);

        monthGiftImg.sprite = MonthGiftManager.self.btnImg;
        monthGiftImg.SetNativeSize();
    }
}
