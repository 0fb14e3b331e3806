/*
 * Writes one VIP tier's price into whichever of up to four displays are assigned, each time the
 * object is enabled. beVIP1 selects pay item 6; otherwise pay item 7 is used. Each display is
 * null-checked, so any subset may be wired.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 会员价格提示显示
/// </summary>
public class VipGold : MonoBehaviour {
    public SpriteNumber costNum_YG;
    public Text uiPriceTX_YG;
    public SpriteNumber costNum_KS;
    public Text uiPriceTX_KS;
    public bool beVIP1;
    public bool beVIP3;

    LPayItem payItemVip1;
    LPayItem payItemVip2;
    // Use this for initialization
    void Awake()
    {
        // Loaded in Awake, which Unity runs before OnEnable on the same object, so the prices are
        // ready for the first enable.
        payItemVip1 = PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.BUY);
        payItemVip2 = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.BUY);
    }
	void OnEnable()
    {
        if (beVIP1)
        {
            if (costNum_YG)
            {
                costNum_YG.setNumber(payItemVip1.priceInRMB);
            }
            if (uiPriceTX_YG)
            {
                // The price is placed between the fixed prefix and the 元 unit; a price of 30 gives
                // text ending in 30元.
                uiPriceTX_YG.text = "黄金会员，仅需" + payItemVip1.priceInRMB + "元";
            }
            if (costNum_KS)
            {
                costNum_KS.setNumber(payItemVip1.priceInRMB);
            }
            if (uiPriceTX_KS)
            {
                uiPriceTX_KS.text = "黄金会员，仅需" + payItemVip1.priceInRMB + "元";
            }
        }
        else
        {
            if (costNum_YG)
            {
                costNum_YG.setNumber(payItemVip2.priceInRMB);
            }
            if (uiPriceTX_YG)
            {
                uiPriceTX_YG.text = "钻石会员，仅需" + payItemVip2.priceInRMB + "元";
            }
            if (costNum_KS)
            {
                costNum_KS.setNumber(payItemVip2.priceInRMB);
            }
            if (uiPriceTX_KS)
            {
                uiPriceTX_KS.text = "钻石会员，仅需" + payItemVip2.priceInRMB + "元";
            }
        }
    }
}
