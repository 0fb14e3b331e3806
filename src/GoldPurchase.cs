/*
 * Fills gold-pack display slots and handles gold purchases, which cost either real money or an
 * in-game currency. showGoldBuyDatas runs once from Start. It shows the payment-config price for
 * RMB rows and the configured costNum as text for the others. BtnBuy follows the same split: RMB
 * rows go through the payment SDK. Other rows spend the currency item through LItemManager and, if
 * that fails, open a top-up panel whose callback retries the spend. Slot, button and data arrays
 * are matched by index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using KV;

/// <summary>
/// 金币购买数据
/// </summary>
[Serializable]
public class GoldBuyData
{
    [CNName("购买金币数")]
    public int buyNum;
    [CNName("消耗类型")]
    public PayTypeEnum costType;
    [CNName("购买ItemID")]
    public ItemEnum buyItemEnum;
    [CNName("价格")]
    public int costNum;
}
/// <summary>
/// 购金币滑动界面
/// </summary>
public class GoldScrollView : MonoBehaviour
{
    /// <summary>
    /// 购买按钮
    /// </summary>
    public Button[] btnBuyTF;
    /// <summary>
    /// 展示的控件数据
    /// </summary>
    public ShowCompentTF[] showTF;

    [Serializable]
    public class ShowCompentTF
    {
        public SpriteNumber buyNumTF;
        public Text getNumTF;
        public PayTypeEnum costType;
        /// <summary>
        /// Its arguments name the costType field and the RMB value. showGoldBuyDatas only writes
        /// costNumSprite on RMB rows and costNumTX on the rest.
        /// </summary>
        [KV.VisibilityWithEnum("costType", true, (int)PayTypeEnum.RMB)]
        public SpriteNumber costNumSprite;
        public Text costNumTX;
    }

    /// <summary>
    /// 金币购买配置数据
    /// </summary>
    public GoldBuyData[] goldBuyDatas;


    void Awake()
    {
        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
    }

    void Start()
    {
        showGoldBuyDatas();
    }

    /// <summary>
    /// 展示金币购买数据
    /// </summary>
    public void showGoldBuyDatas()
    {
        for (int i = 0; i < showTF.Length; i++)
        {
            // Slots beyond goldBuyDatas are left untouched.
            if (i < goldBuyDatas.Length)
            {
                if (showTF[i].getNumTF)
                {
                    showTF[i].getNumTF.gameObject.SetActive(false);
                }
                if (goldBuyDatas[i].costType == PayTypeEnum.RMB)
                {
                    LPayItem payItem = PaymentConfig.GetPayConfigItem((int) goldBuyDatas[i].buyItemEnum,1, DealPayReason.BUY);
                    if (showTF[i].buyNumTF)
                    {
                        showTF[i].buyNumTF.setNumber(goldBuyDatas[i].buyNum);
                    }
                    if (showTF[i].costNumSprite)
                    {
                        // The price is truncated to an int, e.g. 30.0 shows as 30.
                        showTF[i].costNumSprite.setNumber((int)payItem.priceInRMB);
                    }
                }
                else
                {
                    if (showTF[i].buyNumTF)
                    {
                        showTF[i].buyNumTF.setNumber(goldBuyDatas[i].buyNum);
                    }
                    if (showTF[i].costNumTX)
                    {
                        showTF[i].costNumTX.text = goldBuyDatas[i].costNum.ToString();
                    }
                }
            }
        }
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            if (go.gameObject == btnBuyTF[i].gameObject)
            {
                BtnBuy(i);
                return;
            }
        }
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    private void BtnBuy(int index)
    {
        if (goldBuyDatas[index].costType == PayTypeEnum.RMB)
        {
            if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser())
                || Data.self.isSimulateSpecialUser)
            {
                PanelGiftNoNormal.OpenPanel((int)goldBuyDatas[index].buyItemEnum, RoleType.T_Tank, 0, null);
            }
            else
            {
                // The callback is empty, so nothing in this view changes after the charge. The
                // third argument is 2, where the diamond view passes 1.
                Payment.GetInstance.CallBuyItemCharge((int) goldBuyDatas[index].buyItemEnum,(payResult, num, payType) => { }, 2);
            }
        }
        else
        {
            // UseItem takes the currency item mapped from costType. Coins are added only when it
            // reports success, so a failed spend grants nothing and falls through to the top-up
            // branches.
            if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(goldBuyDatas[index].costType), goldBuyDatas[index].costNum,LogData.Get(LPayReason.BUY, (int)goldBuyDatas[index].buyItemEnum, 1,-1)))
            {
                LItemManager.Instance.AddItem((int)ItemEnum.Coin, goldBuyDatas[index].buyNum);
            }
            else if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser())
                || Data.self.isSimulateSpecialUser)
            {
                // The callback repeats the same spend-then-add step; if the balance is still
                // short, nothing is granted.
                PanelGiftNoNormal.OpenPanel(53, RoleType.T_Tank, 0, () =>
                {
                    if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(goldBuyDatas[index].costType), goldBuyDatas[index].costNum, LogData.Get(LPayReason.BUY, (int)goldBuyDatas[index].buyItemEnum, 1,-1)))
                    {
                        LItemManager.Instance.AddItem((int)ItemEnum.Coin, goldBuyDatas[index].buyNum);
                    }
                });
            }
            else
            {
                // The callback retries the spend only when the result is SUCCESS; any other result
                // grants nothing.
                PanelRMBTips.OpenPanel(53, (int) goldBuyDatas[index].buyItemEnum, (payResule) => 
                {
                    if (payResule == PayResultCode.SUCCESS)
                    {
                        if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(goldBuyDatas[index].costType), goldBuyDatas[index].costNum, LogData.Get(LPayReason.BUY, (int)goldBuyDatas[index].buyItemEnum, 1,-1)))
                        {
                            LItemManager.Instance.AddItem((int)ItemEnum.Coin, goldBuyDatas[index].buyNum);
                        }
                    }
                }, true);
            }
        }
        
    }
}
