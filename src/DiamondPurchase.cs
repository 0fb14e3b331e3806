/*
 * Fills diamond-pack display slots from an inspector-set list of DiamondBuyData and turns button
 * clicks into purchases. Start writes each slot's amount and payment-config price once. Awake
 * points every button's click at one handler, which finds the clicked object's array index and
 * passes it to BtnBuy. BtnBuy uses that same index into diamondBuyDatas, so btnBuyTF and
 * diamondBuyDatas must line up entry by entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 钻石购买数据
/// </summary>
[Serializable]
public class DiamondBuyData
{
    [CNName("购买钻石数")]
    public int buyNum;
    [CNName("消耗类型")]
    public PayTypeEnum costType;
    [CNName("购买ItemID")]
    public ItemEnum buyItemEnum;
    /// <summary>
    /// costType and costNum are not read by DiamondScrollView; the price it shows comes from the
    /// payment config instead.
    /// </summary>
    [CNName("价格")]
    public int costNum;
}
/// <summary>
/// 购钻滑动界面
/// </summary>
public class DiamondScrollView : MonoBehaviour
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
        public SpriteNumber costNumTX;
    }

    /// <summary>
    /// 钻石购买配置数据
    /// </summary>
    public DiamondBuyData[] diamondBuyDatas;


    void Awake()
    {
        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }

    }

    void Start()
    {
        showDiamondBuyDatas();
    }

    /// <summary>
    /// 展示钻石购买数据
    /// </summary>
    public void showDiamondBuyDatas()
    {
        for (int i = 0; i < showTF.Length; i++)
        {
            // Slots past the end of diamondBuyDatas are left as they are in the scene.
            if (i < diamondBuyDatas.Length)
            {
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int)diamondBuyDatas[i].buyItemEnum, 1, DealPayReason.BUY);
                if (showTF[i].buyNumTF)
                {
                    showTF[i].buyNumTF.setNumber(diamondBuyDatas[i].buyNum);
                }
                if (showTF[i].getNumTF)
                {
                    showTF[i].getNumTF.gameObject.SetActive(false);
                }

                if (showTF[i].costNumTX)
                {
                    // The configured price is truncated to an int, so 6.0 shows as 6 and 0.99
                    // shows as 0.
                    showTF[i].costNumTX.setNumber((int)payItem.priceInRMB);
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
    public void BtnBuy(int index)
    {
        // Takes the special-user path when the channel is not force-validated and Payment marks
        // the user as special, or when the simulate flag is set. That path opens a panel instead
        // of charging directly.
        if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser())
                || Data.self.isSimulateSpecialUser)
        {
            PanelGiftNoNormal.OpenPanel((int)diamondBuyDatas[index].buyItemEnum, RoleType.T_Tank, 0, null);
        }
        else
        {
            // The result callback is empty, so this view changes nothing after the charge.
            Payment.GetInstance.CallBuyItemCharge((int)diamondBuyDatas[index].buyItemEnum, (payResult, num, payType) => { }, 1);
        }
    }
}
