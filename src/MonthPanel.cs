/*
 * Shows the current monthly-gift offer (title, prices, totals and award counts from
 * MonthGiftManager.self) and at most one of three buttons, chosen by
 * LMonthGiftManager.MonthGiftStatus. On enable it pushes a close action onto UiMgr.PanelAction,
 * the shared back-action list, and removes it on disable. Buying and claiming both go through
 * LMonthGiftManager.OnBuyMonthGiftButtonClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthPanel : MonoBehaviour
{
    public const string PanelName = "MonthGiftPanel";
    [CNName("购买按钮")]
    public GameObject btnBuyUI;
    [CNName("领取奖励按钮")]
    public GameObject btnGetRewardUI;
    [CNName("已领取奖励按钮")]
    public GameObject btnHaveRewardUI;
    [CNName("全金币文字显示")]
    public Text totalCoinTextUI;
    [CNName("全钻石文字显示")]
    public Text totalDiaTextUI;
    [CNName("标题文字显示")]
    public Text titleTextUI;
    [CNName("原价文字显示")]
    public Text yuanjiaTextUI;
    [CNName("现价文字显示")]
    public Text xianjiaTextUI;
    [CNName("描文字述显示")]
    public Text descTextUI;
    [CNName("内容说明提示文字")]
    public Text infoTextUI;

    /// <summary>
    /// The delegate pushed in OnEnable, kept so OnDisable can remove that exact instance.
    /// </summary>
    private System.Action backAction;


    void OnEnable()
    {
        // Each enable pushes a back action; BuyMonthGift pops it, and OnDisable removes it
        // if it is still present.
        UiMgr.self.PanelAction.Add(() => { ClosePanel(); });
        // Reads back the last entry, which is the lambda just added.
        backAction = UiMgr.self.PanelAction[UiMgr.self.PanelAction.Count - 1];
        ShowBtn();
        ShowUI();
    }

    void OnDisable()
    {
        UiMgr.self.PanelAction.Remove(backAction);
    }

    /// <summary>
    /// 点击按钮购买的时候
    /// </summary>
    public void BuyMonthGift()
    {
        // Pops the top back action before buying; if that entry was backAction, OnDisable's Remove
        // finds nothing and leaves the list unchanged.
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

        LMonthGiftManager.OnBuyMonthGiftButtonClick();
    }

    /// <summary>
    /// 点击按钮领取月返代码
    /// </summary>
    public void GetMonthGiftReward()
    {
        // Same call as BuyMonthGift, but without popping a back action.
        LMonthGiftManager.OnBuyMonthGiftButtonClick();
    }


    public void ClosePanel()
    {
        UiMgr.self.HidePanel(PanelName);
    }

    /// <summary>
    /// 显示内容说明
    /// </summary>
    public void ShowInfo()
    {
        UiMgr.self.OpenPanel(MonthInfoWindow.PanelName, null);
    }


    private void ShowBtn()
    {
        // All three buttons are hidden first, so at most one is shown; a status outside these
        // three leaves all of them hidden.
        btnBuyUI.SetActive(false);
        btnGetRewardUI.SetActive(false);
        btnHaveRewardUI.SetActive(false);

        if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.CanBuy)
        {
            btnBuyUI.SetActive(true);
        }
        else if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.CanGetReward)
        {
            btnGetRewardUI.SetActive(true);
        }
        else if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.HaveGetReward)
        {
            btnHaveRewardUI.SetActive(true);
        }
    }

    /// <summary>
    /// 显示UI界面上的信息
    /// </summary>
    public void ShowUI()
    {
        titleTextUI.text = MonthGiftManager.self.title;
        totalCoinTextUI.text = "X" + MonthGiftManager.self.coinTotal;
        totalDiaTextUI.text = "X" + MonthGiftManager.self.diamondTotal;
        yuanjiaTextUI.text = MonthGiftManager.self.yuanjia + "元";
        xianjiaTextUI.text = MonthGiftManager.self.money + "元";
        // Example: first-time counts of 1000 coins and 50 diamonds produce "金币X1000、钻石X50" on the
        // first line.
        descTextUI.text =
            "1、首次订购可以领取金币X" +
            MonthGiftManager.self.coin.firstAwardCount +
            "、钻石X" + MonthGiftManager.self.diamond.firstAwardCount + "\n" +
            "2、后续订购期间每天可领取金币X" +
            MonthGiftManager.self.coin.normalAwardCount +
            "、钻石X" + MonthGiftManager.self.diamond.normalAwardCount;

        infoTextUI.text = MonthGiftManager.self.title + "内容说明";
        // The info link's parent is shown only for the Once gift type.
        infoTextUI.transform.parent.gameObject.SetActive(LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.Once);
    }



}
