/*
 * Holds designer-set monthly-gift settings in two sets of parallel arrays, one used for the Once
 * gift type and one for Daily. After startup it copies one entry into the public current fields,
 * which panels read through the static self. Awake sets self and registers charge IDs and
 * callbacks with LMonthGiftManager. The success callback closes gift panels and grants currency, a
 * second callback opens the purchase confirmation panel, and a third opens the tips panel.
 * InitMonth is deferred through Tool.SetCoroutine and also loads the valid price range from a
 * server parameter, which isMonthCharge uses to check a charge's price.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 包月礼包开关
/// </summary>
public class MonthGiftManager : MonoBehaviour
{
    /// <summary>
    /// 包月礼包启动
    /// </summary>
    public static MonthGiftManager self;

    /// <summary>
    /// 包月实际奖励
    /// </summary>
    [System.Serializable]
    public class MonthAward
    {
        /// <summary>
        /// firstAwardCount is granted when the success callback's buy flag is true, and
        /// normalAwardCount otherwise.
        /// </summary>
        [CNName("首次奖励数量")]
        public int firstAwardCount;

        [CNName("其余奖励数量")]
        public int normalAwardCount;
    }


    /// <summary>
    /// InitMonth indexes all eight of these arrays with LMonthGiftManager.MonthGiftPriceUse, so
    /// each one needs an entry at that index.
    /// </summary>
    [Header("联通包月金币奖励")]
	public MonthAward[] coinAwardOfCU;
	[Header("联通包月钻石奖励")]
	public MonthAward[] diaAwardOfCU;
	//定制
	[Header("联通包月标题")]
	public string[] titleOfCU;
	[Header("联通包月价格")]
	public int[] moneyOfCU;
	[Header("联通总金币收益")]
	public int[] coinTitalOfCU;
	[Header("联通总钻石收益")]
	public int[] diaTitalOfCU;
	[Header("联通原价")]
	public int[] yuanJiaOfCU;
	[Header("联通按钮图标")]
	public Sprite[] btnImgOfCU;



	/// <summary>
	/// InitMonth reads these arrays only at index 0, for the Daily type.
	/// </summary>
	[Header("移动包月金币奖励")]
	public MonthAward[] coinAwardOfCM;
	[Header("移动包月钻石奖励")]
	public MonthAward[] diaAwardOfCM;
	//定制
	[Header("移动包月标题")]
	public string[] titleOfCM;
	[Header("移动包月价格")]
	public int[] moneyOfCM;
	[Header("移动总金币收益")]
	public int[] coinTitalOfCM;
	[Header("移动总钻石收益")]
	public int[] diaTitalOfCM;
	[Header("移动原价")]
	public int[] yuanJiaOfCM;
	[Header("移动按钮图标")]
	public Sprite[] btnImgOfCM;



	/// <summary>
	/// Index 0 is the lower bound and index 1 the upper bound, both inclusive; InitMonth overwrites
	/// them from the server parameter.
	/// </summary>
	[Header("包月礼包价格区间")]
	public int[] MonthRange = new int[2];

	/// <summary>
	/// Filled at runtime by InitMonth; they stay at their defaults (null for diamond, coin, title
	/// and btnImg) until it runs, or if the gift type is neither Once nor Daily.
	/// </summary>
	[System.NonSerialized]	public MonthAward diamond;
	[System.NonSerialized]	public MonthAward coin;
	[System.NonSerialized]	public string title;
	[System.NonSerialized]	public int money;

	[System.NonSerialized]	public int coinTotal;
	[System.NonSerialized]	public int diamondTotal;
	[System.NonSerialized]	public int yuanjia;
	[System.NonSerialized]	public Sprite btnImg;


	void Awake()
	{
	    // self is set before InitMonthGift, so the registered callbacks and the panels can reach
	    // this instance.
	    self = this;
		InitMonthGift();
	}


	/// <summary>
	/// 包月礼包初始化变量
	/// </summary>
	void InitMonthGift()
	{
		//直接绑定包月礼包的计费点调起支付
		LMonthGiftManager.SetMonthGiftChargeId(MonthGiftTypeEnum.Daily, 101);

		//当是联通计费点时，走老方式
		LMonthGiftManager.SetMonthGiftChargeId(MonthGiftTypeEnum.Once, new List<int>() { 204, 202, 203 });
        
        //老方式，初始化
        LMonthGiftManager.Initialize((bool _success, bool _buy) =>
        {
            // On success, whichever gift panel is open is closed first; the checks stop at the
            // first match. The currency is granted after that.
            if (_success)
            {
                if (UiMgr.self.IsPanelOpen("MonthGiftPanel"))
                {
                    UiMgr.self.HidePanel("MonthGiftPanel");
                }
                else if (PanelGiftNoNormal.bePanelActive())
                {
                    PanelGiftNoNormal.self.exitPanel();
                }
                else if (PanelGameShop.bePanelActive())
                {
                }

                // diamond and coin must already be set by InitMonth before this callback fires.
                if (_buy)
                {
                    LItemManager.Instance.AddItem(EItemType.HC, diamond.firstAwardCount);
                    LItemManager.Instance.AddItem(EItemType.TB, coin.firstAwardCount);
                }
                else
                {
                    LItemManager.Instance.AddItem(EItemType.HC, diamond.normalAwardCount);
                    LItemManager.Instance.AddItem(EItemType.TB, coin.normalAwardCount);
                }

                UiMgr.self.panelShowTips.ShowWordTips("领取成功！");
            }
        }, (monthGiftCallbackParam) =>
        {
            WDebug.WLog("是否是礼包计费点", monthGiftCallbackParam.isGiftCharge);
            // When the charge is itself a gift charge, it is confirmed with true and no panel is
            // shown; otherwise PanelMonthGift receives the param before opening, so its buttons
            // can answer it.
            if (monthGiftCallbackParam.isGiftCharge)
            {
                monthGiftCallbackParam.OnPlayerCallback(true);
            }
            else
            {
                UiMgr.self.OpenPanel("PanelMonthGift",
                    () => { PanelMonthGift.BeforeOpenPanel(monthGiftCallbackParam); });
            }
        });
        //保证在bidao设置为月返激活后起作用
        Tool.SetCoroutine(this, () =>
        {
            InitMonth();
        },1);

        //取消按钮
        LMonthGiftManager.Register_CancelMontyCharge_ConfirmOriCharge_Callback((callOri) =>
        {
            // callOri is handed to PanelMonthTips before it opens; that panel's buttons pass the
            // player's choice back through it.
            UiMgr.self.OpenPanel("PanelMonthTips",
                () => { PanelMonthTips.BeforeOpenPanel(callOri); });
        });
    }

	/// <summary>
	/// 根据计费点ID加载包月信息
	/// </summary>
	void InitMonth()
	{
		if(LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.Once)
		{
			// Example: MonthGiftPriceUse 1 selects the second entry of every CU array.
			diamond = diaAwardOfCU[LMonthGiftManager.MonthGiftPriceUse];
			coin = coinAwardOfCU[LMonthGiftManager.MonthGiftPriceUse];
			title = titleOfCU[LMonthGiftManager.MonthGiftPriceUse];
			money = moneyOfCU[LMonthGiftManager.MonthGiftPriceUse];
			coinTotal = coinTitalOfCU[LMonthGiftManager.MonthGiftPriceUse];
			diamondTotal = diaTitalOfCU[LMonthGiftManager.MonthGiftPriceUse];
			yuanjia = yuanJiaOfCU[LMonthGiftManager.MonthGiftPriceUse];
			btnImg = btnImgOfCU[LMonthGiftManager.MonthGiftPriceUse];
		}
		else if(LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.Daily)
		{
			diamond = diaAwardOfCM[0];
			coin = coinAwardOfCM[0];
			title = titleOfCM[0];
			money = moneyOfCM[0];
			coinTotal = coinTitalOfCM[0];
			diamondTotal = diaTitalOfCM[0];
			yuanjia = yuanJiaOfCM[0];
			btnImg = btnImgOfCM[0];

		}

		//初始化区间
		string range=LBaseData.GetServerParamS("monthGiftPriceRange",string.Empty);
		// The parameter is read as "min,max"; for example, "6,30" gives MonthRange {6, 30}.
		MonthRange[0]=int.Parse(range.Split(',')[0]);
		MonthRange[1] = int.Parse(range.Split(',')[1]);
	}

	/// <summary>
	///  判断是否在区间内的计费点抽奖才有效
	/// </summary>
	/// <returns></returns>
	public bool isMonthCharge(int chargeID)
	{
		var charge = PaymentConfig.GetCharge(chargeID);
		if (charge!=null)
		{
		    WDebug.WLog("计费点价格_" + charge.money, MonthRange[0], MonthRange[1]);
			// Both ends are inclusive: with a range of 6 to 30, prices 6 and 30 pass and 31 fails.
			// An unknown chargeID returns false.
			return charge.money <= MonthRange[1]&&charge.money >= MonthRange[0];           
		}
		return false;
	}
}
