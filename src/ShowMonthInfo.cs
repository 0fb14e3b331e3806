/*
 * Per-charge widget that hides itself unless AldeniaManager reports that monthly-gift info should
 * be shown for chargeID, and otherwise fills a title and a text naming getChargeInfo as the free
 * extra.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMonthInfo : MonoBehaviour
{
    [CNName("显示礼包标题UI")]
    public Text monthTitle;

    [CNName("显示礼包说明UI")]
    public Text monthInfo;

    [CNName("获取的计费点名称")]
    public string getChargeInfo;

    [CNName("计费点ID")]
    public int chargeID;

    void Awake()
    {
    }

    private void OnEnable()
    {
        ShowUI();
        ShowTextUIInfo();
    }

    public void ShowUI()
    {
        // ShowTextUIInfo still runs after this in the same OnEnable call; it repeats the check, so
        // the texts stay untouched when the widget is hidden.
        if (!AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(chargeID))
        {
            gameObject.SetActive(false);
        }
    }

    private void ShowTextUIInfo()
    {
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(chargeID))
        {
            monthTitle.text = MonthGiftManager.self.title + "内容说明";
            // getChargeInfo is joined into the format string itself, so any braces in it would be
            // read as placeholders.
            monthInfo.text = string.Format("购买{0}即可获赠" + getChargeInfo + "，费用{1}元每月，每天可领取大量道具奖励，点击确认立即购买",
                MonthGiftManager.self.title, MonthGiftManager.self.money);
        }
    }

    public void ShowInfo()
    {
        // The info window opens only for the Once gift type, the same type for which the other
        // panels show their info link.
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.Once)
        {
            UiMgr.self.OpenPanel(MonthInfoWindow.PanelName, null);
        }
    }
}
