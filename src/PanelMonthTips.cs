/*
 * Shown when the monthly-gift charge fails, offering the original charge instead. MonthGiftManager
 * stores the param through BeforeOpenPanel before opening the panel. OnEnable puts the param's
 * monthCInfo and oriCInfo into the prompt, and the buttons report the choice through
 * OnPlayerCallback before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 包月礼包计费点尝试购买失败提示面板
/// </summary>
public class PanelMonthTips : MonoBehaviour
{
    public const string PanelName = "PanelMonthTips";

    /// <summary>
    /// 显示提示文字UI
    /// </summary>
    [CNName("展示提示文字UI")]
    public Text showTipWordUI;


    /// <summary>
    /// 预备打开的回调
    /// </summary>
    static MonthGiftCallOriChargeParam curMonthCallBack;


    public static void BeforeOpenPanel(MonthGiftCallOriChargeParam callBack)
    {
        // Static so it can be set before the instance is enabled; it keeps the last param until
        // the next call.
        curMonthCallBack = callBack;
    }

    public void OnEnable()
    {
        ShowTipWords();
    }

    public void OnDisable()
    {
    }

    /// <summary>
    /// 展示提示文字
    /// </summary>
    void ShowTipWords()
    {
        // {0} is the gift charge's description, {1} the original charge's price and {2} its
        // description; BeforeOpenPanel must have run before enable.
        showTipWordUI.text = string.Format("购买{0}失败，是否花费{1}元购买{2}，获得更好的游戏体验？",
            curMonthCallBack.monthCInfo.desc, curMonthCallBack.oriCInfo.money, curMonthCallBack.oriCInfo.desc);
    }

    /// <summary>
    /// 按下确认的时候
    /// </summary>
    public void BtnSure()
    {
        // true accepts the original charge, and BtnCancel sends false.
        if (curMonthCallBack != null) curMonthCallBack.OnPlayerCallback(true);
        ClosePanel();
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    public void BtnCancel()
    {
        if (curMonthCallBack != null) curMonthCallBack.OnPlayerCallback(false);
        ClosePanel();
    }


    /// <summary>
    /// 关闭面板
    /// </summary>
    void ClosePanel()
    {
        UiMgr.self.HidePanel(PanelName);
    }
}
