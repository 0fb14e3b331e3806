/*
 * Confirmation panel offering the monthly gift in place of another charge. The static
 * BeforeOpenPanel must store the callback param before the panel is enabled, because OnEnable
 * builds its text from it. Sure and Cancel answer the param with true or false and then hide the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMonthGift : MonoBehaviour
{
    public const string PanelName = "PanelMonthGift";
    [CNName("包月提示文字")]
    public Text monthText;
    [CNName("包月标题")]
    public Text titleTipsUI;
    [CNName("内容说明提示文字")]
    public Text infoTextUI;

    /// <summary>
    /// Static so it can be set before the instance is enabled; it is not cleared after answering,
    /// so it keeps the last param until BeforeOpenPanel sets another.
    /// </summary>
    static MonthGiftCallbackParam giftParam;

    public static void BeforeOpenPanel(MonthGiftCallbackParam callBack)
    {
        giftParam = callBack;
    }

    void OnEnable()
    {
        ShowWords();
    }

    void OnDisable()
    {
    }

    void ShowWords()
    {
        // {0} is the gift title, {1} the other charge's title from the param, and {2} the monthly
        // price.
        monthText.text = string.Format("购买{0}即可获赠{1}，费用{2}元每月，每天可领取大量道具奖励，点击确认立即购买", MonthGiftManager.self.title,  giftParam.title, 
            MonthGiftManager.self.money);
        titleTipsUI.text = MonthGiftManager.self.title;
        infoTextUI.text = MonthGiftManager.self.title + "内容说明";
        infoTextUI.transform.parent.gameObject.SetActive(LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.Once);
    }

    public void BtnCancel()
    {
        if (giftParam != null) giftParam.OnPlayerCallback(false);

        ClosePanel();
    }

    public void BtnSure()
    {
        if (giftParam != null) giftParam.OnPlayerCallback(true);
        ClosePanel();

    }

    public void ShowInfo()
    {
        UiMgr.self.OpenPanel(MonthInfoWindow.PanelName, null);
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    void ClosePanel()
    {
        UiMgr.self.HidePanel(PanelName);
    }
}
