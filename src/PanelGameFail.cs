/*
 * Shows the defeat screen after a chapter run. It restores the current role indices from the try
 * fields, pauses the game, logs the death, fills the pushed-role display and resets several
 * teaching counters. Unlike the other result panels, it pauses in openPanel itself and unpauses in
 * exitPanel, with no reveal animation and no click flag. BtnBack loads the "Clear" scene through
 * StartGoBackCapter, then closes the panel and opens tank selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelGameFail : FormBase
{
    public const string panelName = "PanelFail";
    public static PanelGameFail self;

    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public SettleTarget settleTarget;

    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    
    RoleType roleType;
    int roleI;

    public static bool bePanelActive()
    {
        if (self == null||!self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool isFromCJXD=false)
    {
        if (self == null)
        {
            var go = UiMgr.self.GetPanel(panelName);
            if (go)
            {
                self = go.GetComponent<PanelGameFail>();
            }
        }
        self.openPanel(isFromCJXD);
    }

    public void openPanel(bool isFromCJXD)
    {
        // When tryLastPlayerI holds an index (not -1) that differs from curPlayerI, curPlayerI is
        // set back to it and the field is reset to -1. Example: tryLastPlayerI 2 and curPlayerI 5
        // become curPlayerI 2 and tryLastPlayerI -1. The follow index below follows the same rule.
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

        TimeScale.SetPause(true);
        GamePanel.self.SetJoySticMove();

        gameObject.SetActive(true);
        ChapterMgr.self.GameStart = false;
        showDetials();
        Data.self.UpdateGamePlayRoleHp();
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Fail);
        Logment.GetInstance.SetDeathLog(false, 0);

        // A true isFromCJXD only skips the gift box here; the flag is not kept.
        if (!isFromCJXD)
        {
            ShowPushGift();
        }

        #region 教学重置
        // Sets four teaching entries to -2, and two more when the chapter index is 4; the success
        // panel applies the same resets.
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Word1, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_SaveAnimal1, -2);
        if (Data.self.selectChapterI == 4)
        {
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyModelMove, -2);
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyMoveWord, -2);
        }
        #endregion

    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        TimeScale.SetPause(false);
        // DestroyClose comes from FormBase; when it returns true, the static reference is cleared
        // so the next OpenPanel fetches the panel from UiMgr again.
        if (DestroyClose())
        {
            self = null;
        }
    }
    /// <summary>
    /// 展示礼物盒
    /// </summary>
    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle);
    }
    
    public void showDetials()
    {
        // The pushed role is chosen from the next chapter number (selectChapterI + 1), the same
        // rule the success panel uses.
        Role role = Data.self.getSettlePushRole(Data.self.selectChapterI+1);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();
        settleTarget.showSettleTarget(false,false);
    }
    
    public void BtnVip()
    {
        Logment.GetInstance.SendPageLog(false, "VIP按钮", "VIP");
        PanelVip.OpenPanel(false);
    }

    /// <summary>
    /// Overrides the FormBase back action and logs the press before leaving.
    /// </summary>
    public override void BtnBack()
    {
        Logment.GetInstance.SendPageLog(false, "再来一次按钮", "再来一次");
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }

    /// <summary>
    /// Same leave sequence as the success panel, except that it closes through exitPanel, which
    /// also unpauses and may clear self.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        SoundEffectMgr.self.SetLoopAudioStop();
		Data.self.isGameOver = true;

        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        exitPanel();
        PanelSelectTank.OpenPanel(false,false,false,false);
    }

    /// <summary>
    /// Same max-level swap as the success panel; false tells SettleBtnContrl that the run was lost.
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
        settleBtnContrl.showSettleBtn(roleType, roleI,false);
    }
}
