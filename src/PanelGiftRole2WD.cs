/*
 * Shows a Unity popup that offers the Gift_Role2 bundle and grants the bundle when a charge
 * succeeds. OpenPanel gets the panel from UiMgr, caches it in the static self, and then calls
 * openPanel to activate it. OnEnable registers a back action and a depth order. OnDisable removes
 * both, destroys the object and clears self. When the panel is opened with successpop, the game
 * stays paused until exitPanel resumes it and opens PanelGameSuccess. BuyBack and CheckBuy share
 * the static beBuyGiftWD flag, which is saved under "beBuyGiftWD", so BuyBack returns early once
 * the flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelGiftRole2WD : MonoBehaviour
{
    public const string panelName = "PanelGiftRole2WD_30";
    public static PanelGiftRole2WD self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public SpriteNumber costNum_YG;
    public Text uiPriceTX_YG, uiPriceTX_KS;
    [CNName("普通按钮文字显示", false)]
    public GameObject normalBtnText;
    [CNName("包月按钮文字显示", false)]
    public GameObject monthBtnText;

    private bool beSuccessPop;
    private LPayItem payItem;
    private Action successAction;

    public static bool beBuyGiftWD;

    public static void OpenPanel(bool successpop, Action successAction = null)
    {
        if (self == null)
        {
            Transform tra = UiMgr.self.GetPanel(panelName);
            if (tra)
            {
                self = tra.GetComponent<PanelGiftRole2WD>();
            }
        }
        self.openPanel(successpop, successAction);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
        // The pay item is loaded in Awake so that Start, which runs after Awake, can show its
        // priceInRMB.
        payItem = PaymentConfig.GetPayConfigItem((int)GoodsType.Gift_Role2, 1, DealPayReason.PromotionPayment, true);       
    }

    void Start()
    {
        costNum_YG.setNumber(payItem.priceInRMB);
        uiPriceTX_YG.text = "无敌熊二合体,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
        uiPriceTX_KS.text = "无敌熊二合体,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
    }

    void OnEnable()
    {
        // This adds BtnBack as the newest panel action, and OnDisable later removes the last entry
        // of the same list.
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
        ShowBtnUI();
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1) { UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1); }
        // Destroying the object and clearing self means the next OpenPanel must fetch the panel
        // from UiMgr again.
        GameObject.DestroyObject(gameObject);
        self = null;
    }

    public void openPanel(bool successpop, Action successAction = null)
    {
        // The pause applies only to the successpop case, and only exitPanel lifts it again for
        // that case.
        if (successpop) { TimeScale.SetPause(true); }
        gameObject.SetActive(true);
        beSuccessPop = successpop;
        this.successAction = successAction;
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (beSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel(false);
        }
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject)
        {
            BtnBuy();
        }
    }

    public void BtnBack()
    {
        exitPanel();
    }

    void ShowBtnUI()
    {
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo((int)GameDataType.tequan_rewnews_2))
        {
            normalBtnText.SetActive(false);
            monthBtnText.SetActive(true);
        }
        else
        {
            normalBtnText.SetActive(true);
            monthBtnText.SetActive(false);
        }
    }

    public void BtnBuy()
    {
        Payment.GetInstance.CallBuyItemCharge((int)GoodsType.Gift_Role2, (PayResult payResult, int num, int payType) =>
        {
            // Only a SUCCESS result grants the bundle, and any other result leaves the panel open.
            if (payResult.code == PayResultCode.SUCCESS)
            {
                BuyBack(true);
                Data.self.beChangeRole2 = true;
                exitPanel();
                if (successAction != null) { successAction(); }
            }
        }, (int)GoodsType.Gift_Role2, 1, LPayReason.PromotionPayment, true);
    }

    public static void BuyBack(bool buy)
    {
        if (beBuyGiftWD) { return; }
        // For example, if _saveFollowC has length 3, planes 0, 1 and 2 are each bought unless
        // already owned, and then the gift item is recorded.
        for (int i = 0; i < Data.self._saveFollowC.Length; i++) { if (!GameDataSave.BeHas(RoleType.T_Plane, i)) { GameDataSave.BuyRole(RoleType.T_Plane, i); } }
        GameDataSave.BuyItem((int)GoodsType.Gift_Role2);
        beBuyGiftWD = true;
        LPlayerUtils.Save("beBuyGiftWD", beBuyGiftWD ? 1 : 0);
    }

    public static bool CheckBuy()
    {
        if (beBuyGiftWD) { return true; }
        bool buy = true;
        // Unlike BuyBack, this buys no roles: the flag is set only if every plane index is already
        // owned, and a single missing index returns false with nothing saved.
        for (int i = 0; i < Data.self._saveFollowC.Length; i++) { if (!GameDataSave.BeHas(RoleType.T_Plane, i)) { buy = false; break; } }
        if (buy)
        {
            GameDataSave.BuyItem((int)GoodsType.Gift_Role2);
            beBuyGiftWD = true;
            LPlayerUtils.Save("beBuyGiftWD", beBuyGiftWD ? 1 : 0);
        }
        return buy;
    }
}
