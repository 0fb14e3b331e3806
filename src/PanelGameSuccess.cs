/*
 * Shows the chapter victory screen. It saves progress and stars, reveals the stars, target, reward
 * and buttons one after another, offers a pushed tank or plane, and may pop up a card reward or a
 * gift box. OpenPanel first lets a chapter-end story dialog take over, and opens the panel only
 * when PanelStoryDialog.OpenPanel returns false. openPanel restores the role indices, runs
 * updateGameData and calls initPanelAni, which hides every widget and sets bePanelAni so that
 * Update starts showPanelAni on a later frame. canClick gates BtnNext until the reveal ends, and
 * BtnNext loads the "Clear" scene before opening tank selection.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelGameSuccess : PanelBase
{
    public const string panelName = "PanelSuccess";

    public static PanelGameSuccess self;

    public Transform titleTF;
    public SettleStars settleStars;
    public Transform panel_bgTF;
    public SettleTarget settleTarget;
    [CNName("关卡结算奖励")]
    public SettleReward settleReward;
    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public Transform roleShowTF;
    [CNName("展示坦克组件")]
    public ShowTanks showTanks;
    [CNName("展示飞机组件")]
    public ShowPlanes showPlanes;
    public Transform btnNextTF;
    public Transform partilceTF;

    public Transform nextLevelTF;
    public Transform passLevelTF;

    RoleType roleType;
    int roleI;

    int levelTargetStars;
    
    [CNName("渲染灯光")]
    public GameObject renderLigtht;

    /// <summary>
    /// Assigned by OpenPanel after openPanel returns; showPanelAni reads it only after Update
    /// starts it, so the value is already set. When true, the gift box is skipped.
    /// </summary>
    private bool isFromCJXD;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool isFromCJXD=false)
    {
        // When the story dialog opens, this method returns without opening the panel or updating
        // the dialog flag.
        if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI,DialogPath.Path_ChapterEnd))
        {
            return;
        }
        
        if (self == null)
        {
            var go = UiMgr.self.GetPanel(panelName);
            if (go)
            {
                self = go.GetComponent<PanelGameSuccess>();
            }
        }
        self.openPanel();
        self.isFromCJXD = isFromCJXD;
        
        //关卡对应剧情对话已经看完，更新标记
        StoryDialogMgr.self.SetShowDialogFlag(Data.self.selectChapterI);
        
    }

    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        TimeScale.SetPause(true);
        // Same PanelAction push and pop pairing as the endless panel; the callback presses
        // BtnNext, which does nothing until canClick is true.
        UiMgr.self.PanelAction.Add(() => {

            BtnNext();
        });
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    void Update()
    {
        // One-shot flag: clearing it before starting the coroutine keeps the reveal from starting
        // again on later frames.
        if (bePanelAni)
        {
            bePanelAni = false;
            StartCoroutine(showPanelAni());
        }
    }
    /// <summary>
    /// 打开面板
    /// </summary>
    public void openPanel()
    {
        GamePanel.self.SetJoySticMove();
        gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();
        // Same restore of curPlayerI and curFollowCI from the try fields as the fail panel, done
        // before showSettlePushPay can fall back to those indices.
        if (Data.self.tryLastPlayerI != -1 && Data.self.tryLastPlayerI != Data.self.curPlayerI)
        {
            Data.self.curPlayerI = Data.self.tryLastPlayerI;
            Data.self.tryLastPlayerI = -1;
        }
        if (Data.self.tryLastFollowCI != -1 && Data.self.tryLastFollowCI != Data.self.curFollowCI)
        {
            Data.self.curFollowCI = Data.self.tryLastFollowCI;
            Data.self.tryLastFollowCI = -1;
        }
        updateGameData();
        initPanelAni();

        // Reads the reward filled by GetRewardData in updateGameData, so that call has to come
        // first.
        Logment.GetInstance.SetDeathLog(true, settleReward.gameItems[0].itemNum);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Word1, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_SaveAnimal1, -2);
        if (Data.self.selectChapterI == 4)
        {
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyModelMove, -2);
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyMoveWord, -2);
        }
        
        //根据当前关卡特性是否产生灯光，决定使用哪个面板的光照系统
        renderLigtht.SetActive(!ChapterMgr.self.GetChapterHaveRealLight(Data.self.selectChapterI));

    }

    /// <summary>
    /// 保存游戏数据
    /// </summary>
    void updateGameData()
    {

        settleReward.GetRewardData();
        // Progress advances only when the played chapter comes right after the last passed index.
        // Example: GetPassChapterI() 3 and selectChapterI 4 add 1, while replaying chapter 2
        // changes nothing.
        if (Data.self.selectChapterI == (GameDataSave.GetPassChapterI()+1))
        {
            GameDataSave.AddPassChapterI(1, false);
        }
        // Stars keep the best result: stored 2 and new 3 store 3, stored 3 and new 1 keep 3. The
        // array is saved either way.
        levelTargetStars = settleTarget.getSettleTarget(true);
        if (levelTargetStars > Data.self.chapterStars[Data.self.selectChapterI])
        {
            Data.self.chapterStars[Data.self.selectChapterI] = levelTargetStars;
        }
        GameDataSave.SaveChapterStars();
    }


    /// <summary>
    /// 初始化面板动画，隐藏所有需要动画的组件，重置动画参数
    /// </summary>
    void initPanelAni()
    {
        titleTF.gameObject.SetActive(false);
        settleStars.gameObject.SetActive(false);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);

        // bePanelAni hands the reveal start to Update; bePanelAniOver and canClick stay false
        // until showPanelAni ends.
        bePanelAni = true;
        bePanelAniOver = false;
        canClick = false;

        // Chapter index 24 (selectChapterI + 1 == 25) shows passLevelTF in place of nextLevelTF.
        if ((Data.self.selectChapterI + 1) == 25)
        {
            passLevelTF.gameObject.SetActive(true);
            nextLevelTF.gameObject.SetActive(false);
        }
        else
        {
            passLevelTF.gameObject.SetActive(false);
            nextLevelTF.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 面板动画的coroutine,延时显示各组件
    /// </summary>
    /// <returns></returns>
    IEnumerator showPanelAni()
    {
        panel_bgTF.gameObject.SetActive(true);
        // The fixed waits add up to 3.3 s (0.4 + 1.5 + 0.3 + 0.8 + 0.3); unlike the endless panel,
        // the reward wait is fixed rather than taken from showDetials.
        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));
        titleTF.gameObject.SetActive(true);
        settleStars.gameObject.SetActive(true);
        // levelTargetStars was computed by updateGameData during openPanel.
        settleStars.showStars(levelTargetStars);
        yield return StartCoroutine(Data.self.GameDelayTime(1.5f));
        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, false);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        settleReward.gameObject.SetActive(true);
        settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(0.8f));
        btnNextTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        
        // The pushed role is chosen from the next chapter number; showSettlePushPay may swap it
        // for the current one.
        Role role = Data.self.getSettlePushRole(Data.self.selectChapterI + 1);
        roleType = role.roleType;
        roleI = role.roleI;
        
        showSettlePushPay();

        partilceTF.gameObject.SetActive(true);
        bePanelAniOver = true;
        canClick = true;
        // Points the teaching finger at the next button only when GetPassChapterI() returns 0 and
        // chapter index 0 was played.
        if ((GameDataSave.GetPassChapterI() + 1) == 1 && Data.self.selectChapterI == 0)
        {
            PanelTeach.self.SetFreeTeach(btnNextTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        //打开获得卡片面板
        UDataCard getCard = MyDataSup.GetCardInGameDone(UDataSupport.Instance);

        // When a card was earned, the reward window is opened by name, its static fields are set
        // in the callback, and the gift box below is skipped.
        if (getCard != null)
        {
            UiMgr.self.OpenPanel("ShowGet_Window", () =>
            {
                ItemRewardWindow.isShowItem = false;
                ItemRewardWindow.curCardID = getCard.id;
            });
        }
        
        //礼物盒只在此处弹出
        if (!isFromCJXD&&getCard==null)
        {
            ShowPushGift();
        }
    }



    /// <summary>
    /// 下一关按钮
    /// </summary>
    public void BtnNext()
    {
        // Also triggered through PanelAction; a press before the reveal ends does nothing.
        if (!canClick) return;

        Logment.GetInstance.SendPageLog(false, "下一关按钮", "下一关");
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }

    public void BtnVip()
    {
        PanelVip.OpenPanel(false);
    }
    
    /// <summary>
    /// Disables clicks, ends the run, hides the pools, shows loading and plays menu music, and
    /// waits for the "Clear" scene. It then deactivates this panel, whose OnDisable unpauses and
    /// pops PanelAction, and opens tank selection.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        canClick = false;
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        gameObject.SetActive(false);
        PanelSelectTank.OpenPanel(false,false,false,false);
    }


    /// <summary>
    /// 展示推送坦克（飞机）及相关信息
    /// </summary>
    public void showSettlePushPay()
    {
        // A tank at MaxLevel falls back to the current tank index, and any other type at MaxLevel
        // to the current follow index. Only the matching display is shown, and true marks the run
        // as won for SettleBtnContrl.
        if (roleType == RoleType.T_Tank)
        {
            if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
            {
                roleI = Data.self.curPlayerI;
            }
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        }
        else
        {
            if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
            {
                roleI = Data.self.curFollowCI;
            }
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }
        sortCompent.showSort(roleType, roleI);
        settleBtnContrl.showSettleBtn(roleType, roleI,true);

    }
    
    /// <summary>
    /// 展示礼物盒
    /// </summary>
    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle);
    }
}
