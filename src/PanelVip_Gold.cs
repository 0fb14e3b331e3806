/*
 * Single-tier purchase panel for the first VIP tier, sharing PanelVip's static flag beBuyVip1 and
 * its BuyVip grant routine. Both buy buttons lead to one charge of pay item 6. A success applies
 * the tier, closes the panel and then runs the optional callback. Opening from a game-success
 * popup pauses time; closing resumes it and reopens the game-success panel.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using CodeStage.AntiCheat.ObscuredTypes;
using NotchSolution;

/// <summary>
/// 会员界面黄金
/// </summary>
public class PanelVip_Gold : MonoBehaviour
{
    public const string panelName = "PanelVip_Gold";

    /// <summary>
    /// Cached on the first OpenPanel call and reused afterwards.
    /// </summary>
    public static PanelVip_Gold self;

    public Button btnBack;

    public Button btnVIP_YG;

    public Button btnVIP_KS;

    [CNName("普通按钮文字显示")]
    public GameObject normalBtnText;

    [CNName("包月按钮文字显示")]
    public GameObject monthBtnText;

    /// <summary>
    /// 是否是游戏成功界面弹出
    /// </summary>
    bool beGameSuccessPop;

    /// <summary>
    /// Stored on each open and run after a successful purchase, once the panel has closed.
    /// </summary>
    private Action successAction;
    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="gamesuccesspop">是否游戏成功弹窗</param>
    public static void OpenPanel(bool gamesuccesspop, Action successAction = null)
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelVip_Gold>();
            }
        }
        self.openPanel(gamesuccesspop,successAction);
    }

    public void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVIP_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVIP_KS.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);

        // Pairs with OnDisable, which removes the last handler.
        UiMgr.self.PanelAction.Add(delegate ()
        {
            BtnBack();
        });
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void openPanel(bool gamesuccesspop, Action successAction = null)
    {
        gameObject.SetActive(true);

        beGameSuccessPop = gamesuccesspop;

        this.successAction = successAction;
            
        ShowDetials();

        if (beGameSuccessPop)
        {
            TimeScale.SetPause(true);
        }

    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);

        // Only opens that came from a game-success popup resume time and go back to that panel.
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel(false);
        }
    }

    private void ShowDetials()
    {
        // Both buy buttons hide together once the first tier is owned.
        btnVIP_YG.gameObject.SetActive(!PanelVip.beBuyVip1);
        btnVIP_KS.gameObject.SetActive(!PanelVip.beBuyVip1);

        ShowBtnUI();
    }

    void ShowBtnUI()
    {
        // Month info 24 picks the label, the same check PanelVip uses for its first slot.
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(24))
        {
            //单原价
            normalBtnText.SetActive(false);
            //双原价
            monthBtnText.SetActive(true);
        }
        else
        {
            normalBtnText.SetActive(true);
            monthBtnText.SetActive(false);
        }
    }

    /// <summary>
    /// 按钮点击触发事件
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnVIP_YG.gameObject || go == btnVIP_KS.gameObject)
        {
            BtnVIP();
        }
    }

    /// <summary>
    /// 退出按钮
    /// </summary>
    public void BtnBack()
    {
        exitPanel();
    }

    /// <summary>
    /// 购买会员黄金VIP
    /// </summary>
    public void BtnVIP()
    {
        // An owned tier starts no charge.
        if (PanelVip.beBuyVip1)
        {
            return;
        }

        Payment.GetInstance.CallBuyItemCharge(6, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.SUCCESS)
            {
                // Applies tier index 0 through PanelVip, so the shared flag is set before the
                // panel closes.
                PanelVip.BuyVip(0, true);
                ShowDetials();
                // Closing first means any return to the game-success panel happens before
                // successAction runs.
                exitPanel();

                if(successAction!=null)
                {
                    successAction();
                }
            }
        }, 6, 1, LPayReason.BUY, true);
    }
}
