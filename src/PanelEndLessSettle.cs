/*
 * Shows the endless-mode result screen. It pauses the game, reveals its widgets one after another,
 * counts up the distance run, and then lets the player leave for chapter selection or tank
 * selection. OpenPanel finds or reuses the singleton and calls openPanel, which hides every widget
 * and loads the endless reward data. The showPanelAni coroutine then turns the widgets back on in
 * a fixed order, while DistanceAni raises the distance field in steps and Update copies it to the
 * on-screen number each frame. canClick stays false until the reveal finishes, and BtnNext and
 * BtnBack both leave through StartGoBackCapter, which loads the "Clear" scene before opening the
 * next panel.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelEndLessSettle : MonoBehaviour
{
    public const string panelName = "PanelEndLessSettle";
    
    /// <summary>
    /// Filled lazily by OpenPanel from the panel UiMgr returns for panelName; bePanelActive treats
    /// a null value or an inactive object as closed.
    /// </summary>
    public static PanelEndLessSettle self;

    [CNName("距离米")]
    public Transform LabelDistanceTF;
    [CNName("距离")]
    public SpriteNumber endLessDistance;
    [CNName("距离数跳动次数")]
    public float distanceAniTM;
    [CNName("距离数跳动间隔")]
    public float distanceAniDelay;
    public Transform panel_bgTF;
    [CNName("目标")]
    public SettleTarget settleTarget;
    [CNName("奖励")]
    public SettleReward settleReward;
    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;

    public Transform roleShowTF;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    public Transform btnNextTF;

    public Transform nextLevelTF;
    public Transform partilceTF;



    RoleType roleType;
    int roleI;
    int levelTargetStars;
    /// <summary>
    /// False from initPanelAni until showPanelAni finishes, and false again once StartGoBackCapter
    /// begins, so BtnNext and BtnBack ignore presses during the reveal and after the first accepted
    /// press.
    /// </summary>
    [System.NonSerialized]
    public bool canClick;
    
    /// <summary>
    /// Value currently shown by endLessDistance; DistanceAni changes it and Update pushes it to the
    /// display.
    /// </summary>
    float distance;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            var go = UiMgr.self.GetPanel(panelName);
            if (go)
            {
                self = go.GetComponent<PanelEndLessSettle>();
            }
        }

        self.openPanel();
        
    }

    private void OnEnable()
    {
        // Pauses play while the panel is open and pushes a callback that presses BtnNext onto
        // UiMgr's PanelAction list; OnDisable removes the last entry of that list, so each panel
        // drops its own callback only when panels close in reverse order of opening.
        UiDepth.self.SetPanelDepthOrder(gameObject);
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() => {

            BtnNext();
        });
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Success);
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
        // Copies the counted distance to the display every frame, so the coroutines only have to
        // change the field.
        endLessDistance.setNumber(distance);
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    public void openPanel()
    {
        GamePanel.self.SetJoySticMove();
        gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();
        initPanelAni();
        
        // Runs after initPanelAni because GetRewardDataOnEndLess there fills the settleReward data
        // that gameItems[0] is read from.
        Logment.GetInstance.SetDeathLog(true, settleReward.gameItems[0].itemNum, 0f);
        StartCoroutine(showPanelAni());
    }

    /// <summary>
    /// 初始化面板动画，隐藏所有需要动画的组件，重置动画参数
    /// </summary>
    void initPanelAni()
    {
        LabelDistanceTF.gameObject.SetActive(false);
        endLessDistance.setNumber(0);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        // The reward data is loaded now even though the reward widget stays hidden until
        // showPanelAni reaches it.
        settleReward.GetRewardDataOnEndLess();
        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);

        canClick = false;
    }

    /// <summary>
    /// 面板动画的coroutine,延时显示各组件
    /// </summary>
    /// <returns></returns>
    IEnumerator showPanelAni()
    {
        panel_bgTF.gameObject.SetActive(true);
        // Each step waits on Data.self.GameDelayTime; the fixed waits add up to 2.0 s (0.4 + 0.3 +
        // 1 + 0.3), plus the reward animation time returned by showDetials.
        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));
        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true,true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        LabelDistanceTF.gameObject.SetActive(true);
        ShowMoveDistance();
        yield return StartCoroutine(Data.self.GameDelayTime(1f));
        settleReward.gameObject.SetActive(true);
        // The reward widget reports its own animation length, so the next button appears only
        // after that animation, however long it is.
        float aniTime = settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(aniTime));
        btnNextTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        
        // The pushed role depends on how many times endless mode was entered; showSettlePushPay
        // may still swap its index for the current one.
        Role role = Data.self.getSettlePushRole(Data.self.EnterEndLessModelNum);
        roleType = role.roleType;
        roleI = role.roleI;
        
        showSettlePushPay();
        
        partilceTF.gameObject.SetActive(true);

        // Buttons accept input only from this point.
        canClick = true;
        ShowPushGift();
    }

    //动画显示跑动距离
    void ShowMoveDistance()
    {
        distance = 0;
        // Example: moveDistance 500 with distanceAniTM 20 gives steps of 25 over twenty ticks;
        // moveDistance 10 gives 0.5, which is raised to 1, so the count takes ten ticks.
        float addDis = EndLessModeMgr.Instance.moveDistance/distanceAniTM;
        if (addDis < 1)
        {
            addDis = 1;
        }
        StartCoroutine(DistanceAni(addDis));
    }

    /// <summary>
    /// 累加跑动距离数
    /// </summary>
    /// <returns></returns>
    IEnumerator DistanceAni(float addDis)
    {
        // Each call waits distanceAniDelay, adds one step and plays the score sound, then starts a
        // fresh copy of itself while the total is still short. The last step can overshoot, so the
        // else branch snaps to moveDistance: with 10.5 and a step of 1, the eleventh tick reaches
        // 11 and the value is set back to 10.5.
        yield return StartCoroutine(Data.self.GameDelayTime(distanceAniDelay));
        distance += addDis;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Score);
        if (distance < EndLessModeMgr.Instance.moveDistance)
        {
            StartCoroutine(DistanceAni(addDis));
        }
        else
        {
            distance = EndLessModeMgr.Instance.moveDistance;
        }
    }


    /// <summary>
    /// 下一关按钮
    /// </summary>
    public void BtnNext()
    {
        // Also reached through the PanelAction callback registered in OnEnable.
        if (!canClick) return;

        // Hides any teaching finger and the in-game panel before the scene change starts.
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter(true));
    }

    public void BtnBack()
    {
        if (!canClick) return;

        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter(false));
    }
    
    /// <summary>
    /// Not guarded by canClick, so it also works during the reveal.
    /// </summary>
    public void BtnVip()
    {
        PanelVip.OpenPanel(false);
    }


    /// <summary>
    /// Ends the run, hides all pooled objects and UI, shows the loading panel and switches to menu
    /// music. It then waits for the "Clear" scene load to finish before deactivating this panel,
    /// which runs OnDisable (unpause, pop PanelAction). A next value of true opens chapter
    /// selection and the endless level goal panel; false opens tank selection.
    /// </summary>
    IEnumerator StartGoBackCapter(bool next)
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
        if (next)
        {
            PanelSelectChapter.OpenPanel(false);
            PanelLevelGoalEndLess.OpenPanel();
        }
        else
        {
            PanelSelectTank.OpenPanel(false,false,false,false);
        }
    }



    /// <summary>
    /// A tank already at MaxLevel is replaced by the current tank index (curPlayerI), and any other
    /// role type at MaxLevel by the current follow index (curFollowCI). The same, possibly swapped,
    /// index then goes to sortCompent and settleBtnContrl, with true marking a won run.
    /// </summary>
    public void showSettlePushPay()
    {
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
        // Uses the same settle gift path as the chapter result panels.
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle);
    }
}
