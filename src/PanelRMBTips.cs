/*
 * Asks the player to buy gold or diamonds for real money, either through this panel or by starting
 * payment straight away. OpenPanel fetches the panel from UiMgr on first use, and showBuyPromptRMB
 * records the item, price and caller callback before choosing the path. Each path reports to
 * buyBackResult: 支付成功 after a successful payment, and 取消支付 for the back button or any other
 * payment result. When AldeniaManager's isCU_2000000 is set, the prompt and the buy button send
 * the player to PanelGameShop instead of paying.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 人民币购买提示面板（去支付）
/// </summary>
public class PanelRMBTips : MonoBehaviour
{
    public const string panelName = "PanelRMBTips";

    public static PanelRMBTips self;

    public Text promptText;

    public Button btnBack;
    public Button btnBuy;

    float costNums;
    int buyNums;


    int buyItemId;
    int forItemId;
    bool isShopIn;

    /// <summary>
    /// Caller's callback for the current prompt. Each call to showBuyPromptRMB replaces it.
    /// </summary>
    Action<PayResultCode> buyBackResult;


    #region  Unity監聽

    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
        { return false; }
        return true;
    }

    /// <summary>
    /// 打开购买人民币RMB货币面板
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="forItemId"></param>
    /// <param name="buyBackResult"></param>
    public static void OpenPanel(int itemId, int forItemId, Action<PayResultCode> buyBackResult, bool shopIn = false)
    {
        // The panel comes from UiMgr.GetPanel only when Awake has not already set self.
        if (self == null)
        {
            Transform tran = UiMgr.self.GetPanel(panelName);
            self = tran.GetComponent<PanelRMBTips>();
        }
        self.showBuyPromptRMB(itemId, forItemId, buyBackResult, shopIn);

    }

    void Awake()
    {

        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
        self = this;



    }
    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        // Pushes a back action onto UiMgr.PanelAction while the panel is shown. OnDisable pops the
        // last entry, which relies on this panel's action still being on top.
        UiMgr.self.PanelAction.Add(() =>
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
    #endregion

    #region  Public
    public void openPanel()
    {
        // Other tip panels are hidden before this panel and its text are shown.
        UiMgr.self.panelShowTips.HideAll();
        gameObject.SetActive(true);
        showWord();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void showWord()
    {
        // The text is chosen by item group. For example, costNums 6 and buyNums 600 for a gold
        // item give a prompt containing 6 元 and 600 金币. Items outside the gold and diamond groups
        // leave the previous text in place.
        if (AldeniaManager.GetInstance.isCU_2000000 == false)
        {
            switch (buyItemId)
            {
                case (int)GItemType.GoldPackage0:
                case (int)GItemType.GoldPackage2:
                case (int)GItemType.Gold:
                    promptText.text = "您的金币不足，\n是否花费<size=40>" + costNums + "</size>元购买<size=40>" + buyNums + "</size>金币";
                    break;
                case (int)GItemType.DiamondPackage0:
                case (int)GItemType.DiamondPackage2:
                case (int)GItemType.Diamond:
                    promptText.text = "您的钻石不足，\n是否花费<size=40>" + costNums + "</size>元购买<size=40>" + buyNums + "</size>钻石";
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (buyItemId)
            {
                //cu_2000000 所显示的内容
                case (int)GItemType.GoldPackage0:
                case (int)GItemType.GoldPackage2:
                case (int)GItemType.Gold:

                    promptText.text = "您的金币不足，是否到商城购买";
                    break;
                case (int)GItemType.DiamondPackage0:
                case (int)GItemType.DiamondPackage2:
                case (int)GItemType.Diamond:
                    promptText.text = "您的钻石不足，是否到商城购买";
                    break;
                default:
                    break;
            }
        }

    }
    #endregion

    #region  Private

    void OnButtonClick(GameObject go)
    {

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
            return;
        }

        if (go == btnBuy.gameObject)
        {
            BtnBuy();
			return;
        }
    }


    #region "按钮响应方法"
    //点击购买
    public void BtnBuy()
    {
        // The panel closes before the shop opens or payment starts.
        exitPanel();
        if (AldeniaManager.GetInstance.isCU_2000000)
        {
            // Only GoldPackage0 and GoldPackage2 choose shop view 0. Every other item, including
            // Gold itself, opens view 1.
            int viewIndex = (buyItemId == (int)GItemType.GoldPackage0 || buyItemId == (int)GItemType.GoldPackage2) ? 0 : 1;
            PanelGameShop.OpenPanel();
            PanelGameShop.self.ShowViewIndex(viewIndex);
        }

        else
        {
            Payment.GetInstance.CallBuyItemCharge(buyItemId, (result, num, payType) =>
            {
                if (result.code == PayResultCode.支付成功)
                {
                    //补买道具后无返回按钮事件，为保证跳转
                    if (buyBackResult != null) { buyBackResult(result.code); }

                    exitPanel();

                }
                else
                {
                    // Any non-success result goes through BtnBack, so the caller receives 取消支付
                    // rather than the payment's own code.
                    BtnBack();
                }
            }, forItemId, 1, LPayReason.付费直购, !isShopIn);
        }
    }




    /// <summary>
    /// 点击返回
    /// </summary>
    public void BtnBack()
    {
        // Also reached for non-success payment results, so 取消支付 covers every outcome other than
        // success.
        exitPanel();
        if (buyBackResult != null)
        {
            buyBackResult(PayResultCode.取消支付);
        }
    }
    #endregion
    //购买提示 人民币
    public void showBuyPromptRMB(int itemId, int forItemId, Action<PayResultCode> buyBack, bool isShopIn)
    {
        // With ShowBigGold on, a GoldPackage0 request is priced and sold as GoldPackage2 instead.
        if (AldeniaManager.GetInstance.ShowBigGold && itemId == (int)GItemType.GoldPackage0)
        {
            itemId = (int)GItemType.GoldPackage2;
        }


        this.buyItemId = itemId;
        this.forItemId = forItemId;
        this.buyBackResult = buyBack;
        this.isShopIn = isShopIn;

        LPayItem payItem = PaymentConfig.GetPayConfigItem(itemId);
        costNums = payItem.priceInRMB;
        // Only the first reward's count is shown as the amount bought.
        buyNums = payItem.GetRewards()[0].count;

        // The direct-buy path skips the panel. Success invokes buyBack; other results go through
        // BtnBack.
        if (AldeniaManager.GetInstance.GetIsHaveInternet() && AldeniaManager.GetInstance.isShowCostConfirm == false && AldeniaManager.GetInstance.isCU_2000000 == false)
        {
            //直购模式
            Payment.GetInstance.CallBuyItemCharge(itemId, (result, num, payType) =>
            {
                if (result.code == PayResultCode.支付成功)
                {
                    //补买道具后无返回按钮事件，为保证跳转
                    if (buyBackResult != null) { buyBackResult(result.code); }
                    exitPanel();
                }
                else
                {
                    BtnBack();
                }
            }, forItemId, 1, LPayReason.付费直购, !isShopIn);
        }
        else
        {
            openPanel();
        }

    }
    #endregion


}
