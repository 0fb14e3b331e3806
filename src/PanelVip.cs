/*
 * Shows the two VIP tiers, each with a buy button that is swapped for an already-bought marker
 * once the static flag beBuyVip1 or beBuyVip2 is set. Purchases go through Payment with pay items
 * 6 and 7. On success, the static BuyVip applies that tier's grants. PanelVip_Gold and
 * PanelVip_Diamond reuse both the flags and BuyVip. When the panel is opened from a game-success
 * popup, time is paused while it is open; closing it resumes time and reopens the game-success
 * panel. Month-gift state decides which label set each tier shows.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 会员界面
/// </summary>
public class PanelVip : MonoBehaviour
{
    public const string panelName = "PanelVIP";

    /// <summary>
    /// Cached instance, set on the first OpenPanel call from the panel found under panelName.
    /// </summary>
    public static PanelVip self;

    /// <summary>
    /// 累计金额显示
    /// </summary>
    public SpriteNumber vip1AllCostNum;
    public SpriteNumber vip2AllCostNum;

    public Button btnBack;

    [CNName("购买黄金会员按钮")]
    public Button btnHVip1;
    [CNName("已购买黄金会员提示")]
    public Transform hVip1Already;

    [CNName("购买钻石会员按钮")]
    public Button btnHVip2;

    [CNName("已购买钻石会员提示")]
    public Transform hVip2Already;
    [Header("普通获得会员提示")]
    public GameObject[] buyNormalGiftList;
    /// <summary>
    /// Indexed in step with buyNormalGiftList: slot 0 follows month info 24 and slot 1 follows info
    /// 25, the same checks the gold and diamond panels use.
    /// </summary>
    [Header("包月获得黄金会员提示")]
    public GameObject[] buyMonthGiftList;
    /// <summary>
    /// 是否是游戏成功界面弹出
    /// </summary>
    bool beGameSuccessPop;
    /// <summary>
    /// 会员VIP6充值选项
    /// </summary>
    LPayItem payItemVip1;
    /// <summary>
    /// 会员VIP7充值选项
    /// </summary>
    LPayItem payItemVip2;

    [CNName("渲染龙神机甲的灯光")]
    public GameObject renderLight;

    [Header("赠送字样")]
    public GameObject[] giveRewardPic;

	[Header("包月提示文字")]
    public ShowMonthInfo[] monthShowUIList;

	/// <summary>
	/// Walked with the same index as monthShowUIList, so it needs at least as many entries.
	/// </summary>
	[Header("严格宽松UI")]
    public ShowBTUi[] showBtnUIList;

    /// <summary>
    /// 是否购买会员黄金
    /// </summary>
    public static bool beBuyVip1;

    /// <summary>
    /// 是否购买会员钻石
    /// </summary>
    public static bool beBuyVip2;

    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="gamesuccesspop">是否游戏成功弹窗</param>
    public static void OpenPanel(bool gamesuccesspop)
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelVip>();
            }
        }
        self.openPanel(gamesuccesspop);
    }
    public void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnHVip1.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnHVip2.gameObject).onClick = OnButtonClick;

        // Pay items are looked up once here; Start reads them for the prices, which relies on
        // Awake running first.
        payItemVip1 = PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.BUY);
        payItemVip2 = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.BUY);

        ShowGivePic();
    }

    void Start()
    {
        vip1AllCostNum.setNumber(payItemVip1.priceInRMB);
        vip2AllCostNum.setNumber(payItemVip2.priceInRMB);
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);

        // The pushed handler closes this panel; OnDisable removes the last entry to keep the
        // pairing.
        UiMgr.self.PanelAction.Add(delegate ()
        {
            BtnBack();
        });

        //670版本，为了解决比赛页面游戏成功后弹出的会员页面没有显示阴影的问题，这里修改为，如果是比赛界面弹出的不会显示阴影
        if(GamePanel.bePanelActive())
        {
            renderLight.SetActive(false);
        }
        else
        {
            // Outside the match screen, the panel light is on only while the carport's own light
            // is inactive in the hierarchy.
            renderLight.SetActive(!PanelCarport.self.realLight.activeInHierarchy);
        }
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
    public void openPanel(bool gamesuccesspop)
    {
        gameObject.SetActive(true);

        beGameSuccessPop = gamesuccesspop;
        ShowDetials();

        // This pause is undone only in exitPanel, which checks the same flag.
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
        // Only opens that came from a game-success popup resume time and return to that panel.
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel(false);
        }

        // If PanelSevenLogin is active, SetBtnGet is called on it so it reflects any purchase made
        // here.
        if (PanelSevenLogin.bePanelActive())
        {
            PanelSevenLogin.self.SetBtnGet();
        }
    }

    private void ShowDetials()
    {
        // For each tier, exactly one of the buy button and the bought marker is visible, chosen by
        // that tier's static flag.
        btnHVip1.gameObject.SetActive(!beBuyVip1);
        btnHVip2.gameObject.SetActive(!beBuyVip2);
        hVip1Already.gameObject.SetActive(beBuyVip1);
        hVip2Already.gameObject.SetActive(beBuyVip2);

        ShowMonthGift();
    }

    void ShowMonthGift()
    {
        // Month labels are considered only while a month gift exists and has not been bought; slot
        // 0 follows info 24 and slot 1 follows info 25.
        if(LMonthGiftManager.GetHasMonthGift()&&!LMonthGiftManager.GetIsMonthGiftHasBuy())
        {            
            //新达
            if(AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(24))
            {
                buyNormalGiftList[0].SetActive(false);

                buyMonthGiftList[0].SetActive(true);
            }
            else
            {
                //原价
                buyNormalGiftList[0].SetActive(true);

                buyMonthGiftList[0].SetActive(false);
            }

            if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(25)) 
            {
                //新达
                buyNormalGiftList[1].SetActive(false);

                buyMonthGiftList[1].SetActive(true);           
            }
            else
            {
                //原价
                buyNormalGiftList[1].SetActive(true);

                buyMonthGiftList[1].SetActive(false);
            }             
        }
        else
        {
            // Otherwise all month labels are hidden, and the normal labels keep their previous
            // state.
            for (int i = 0; i < buyNormalGiftList.Length; i++)
            {
                buyMonthGiftList[i].SetActive(false);
            }
        }

        for (int i = 0; i < monthShowUIList.Length; i++)
        {
            monthShowUIList[i].ShowUI();

            showBtnUIList[i].ShowBtnUI();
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
        else if (go == btnHVip1.gameObject)
        {
            BtnVIP1();
        }
        else if (go == btnHVip2.gameObject)
        {
            BtnVIP2();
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
    public void BtnVIP1()
    {
        // An already owned tier starts no charge.
        if (beBuyVip1)
        {
            return;
        }

        Payment.GetInstance.CallBuyItemCharge(6, delegate (PayResult payResult, int num, int payType) {
            // Only SUCCESS applies the tier; other results leave everything as it was.
            if (payResult.code == PayResultCode.SUCCESS)
            {
                // Grants the first tier through BuyVip, then ShowDetials swaps the button for the
                // bought marker.
                BuyVip(0, false);
                ShowDetials();
                // When opened from a game-success popup, the panel also closes, which resumes time
                // and reopens the game-success panel.
                if (beGameSuccessPop)
                {
                    exitPanel();
                }
            }
        }, 6, 1, LPayReason.BUY, true);
    }

    /// <summary>
    /// 购买会员钻石VIP
    /// </summary>
    public void BtnVIP2()
    {
        if (beBuyVip2)
        {
            return;
        }

        Payment.GetInstance.CallBuyItemCharge(7, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.SUCCESS)
            {
                BuyVip(1, false);
                ShowDetials();
                if (beGameSuccessPop)
                {
                    exitPanel();
                }
            }
        }, 7, 1, LPayReason.BUY, true);
    }

    /// <summary>
    /// Applies a tier once: index 0 is the first tier and 1 is the second, while any other index,
    /// or a tier already bought, does nothing. Each branch sets its static flag, saves it as 1
    /// under the matching key, gives its role only if that role is not already owned, adds items
    /// and records the purchase id.
    /// </summary>
    public static void BuyVip(int index, bool buy)
    {
        if (index == 0 && !beBuyVip1)
        {
            beBuyVip1 = true;
            LPlayerUtils.Save("beBuyVip1", beBuyVip1 ? 1 : 0);

            if (!GameDataSave.BeHas(RoleType.T_Plane, 1))
            {
                GameDataSave.BuyRole(RoleType.T_Plane, 1);
            }

            LItemManager.Instance.AddItem(1, 20);
            GameDataSave.BuyItem(6);
        }
        else if (index == 1 && !beBuyVip2)
        {
            beBuyVip2 = true;
            LPlayerUtils.Save("beBuyVip2", beBuyVip2 ? 1 : 0);

            if (!GameDataSave.BeHas(RoleType.T_Tank, 4))
            {
                GameDataSave.BuyRole(RoleType.T_Tank, 4);
            }

            LItemManager.Instance.AddItem(1, 100);
            GameDataSave.BuyItem(7);

            // Only the second tier sets Data.self.beChangeRole1.
            Data.self.beChangeRole1 = true;
        }
    }

    void ShowGivePic()
    {
        // Each give picture is hidden when isCU_2000000 is true and shown otherwise; this runs
        // once, from Awake.
        for(int i = 0; i < giveRewardPic.Length; i ++)
        {
            giveRewardPic[i].SetActive(!AldeniaManager.GetInstance.isCU_2000000);
        }       
    }

    public void ShowInfo()
    {
        // Opens the month-gift info window only for month gift type CU_20000001; other types
        // return without doing anything.
        if (LMonthGiftManager.MonthGiftType != MonthGiftTypeEnum.CU_20000001)
            return;

        UiMgr.self.OpenPanel("MonthGiftInfoWindows", null);
    }
}
