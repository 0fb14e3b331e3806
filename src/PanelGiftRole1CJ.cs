/*
 * Sells a one-time bundle that unlocks every tank role, optionally shown as a paused pop-up before
 * the success panel. openPanel can pause time, and it records whether the success panel should
 * follow, along with success and exit callbacks. exitPanel undoes the pause, opens
 * PanelGameSuccess when that flag was set, and always invokes the exit callback. Price text is
 * filled once in Start from the payment record read in Awake. Unlike the other gift panels, this
 * one is not destroyed on disable, so self and its stored fields persist between openings.
 * CheckBuy marks the bundle as bought when every tank role is already owned.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PanelGiftRole1CJ : MonoBehaviour
{
    public const string panelName = "PanelGiftRole1CJ_30";
    public static PanelGiftRole1CJ self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;

    LPayItem payItem;
    public SpriteNumber costNum_YG;
    public Text uiPriceTX_YG;
    public Text uiPriceTX_KS;

    [CNName("普通按钮文字显示")]
    public GameObject normalBtnText;
    [CNName("包月按钮文字显示")]
    public GameObject monthBtnText;

    /// <summary>
    /// Holds the successpop argument, so that exitPanel knows to resume time and show the success
    /// panel.
    /// </summary>
    bool beSuccessPop;

    System.Action successAction;
    System.Action exitAction;
    [CNName("渲染灯光")]
    public GameObject renderLight;

    public static bool beBuyGiftCJ;

    public static void OpenPanel(bool successpop, System.Action successAction = null, System.Action exitCallBack = null)
    {
        if (self == null)
        {
            Transform trans = UiMgr.self.GetPanel(panelName);
            if (trans)
            {
                self = trans.GetComponent<PanelGiftRole1CJ>();
            }
        }
        self.openPanel(successpop, successAction, exitCallBack);
    }

    private void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;

        payItem = PaymentConfig.GetPayConfigItem(45, 1, DealPayReason.buyitem, true);
    }

    /// <summary>
    /// Start runs only on the first activation, so the price texts are set once; it needs payItem
    /// from Awake.
    /// </summary>
    void Start()
    {
        costNum_YG.setNumber(payItem.priceInRMB);
        uiPriceTX_YG.text = "超级熊大合体,仅需" + payItem.priceInRMB + "元全部拥有";
        uiPriceTX_KS.text = "超级熊大合体,仅需" + payItem.priceInRMB + "元全部拥有";
    }


    private void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            this.BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);

        //渲染灯
        ShowRenderLight();

        // ShowBtnUI runs on every enable, so the button text follows the current monthly gift
        // state.
        ShowBtnUI();

    }

    /// <summary>
    /// The light is shown only while PanelCarport's own object is inactive, which requires
    /// PanelCarport.self to be set when this panel enables.
    /// </summary>
    private void ShowRenderLight()
    {
        WDebug.WLog("dadad" + PanelCarport.self.gameObject.name);
        renderLight.SetActive(!PanelCarport.self.gameObject.activeSelf);
    }

    private void ShowBtnUI()
    {
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(3))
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

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    public void openPanel(bool successpop, System.Action successAction = null, System.Action exitCallBack = null)
    {
        // The pause is set before activation; exitPanel resumes time only when this same flag was
        // true.
        if (successpop == true)
        {
            TimeScale.SetPause(true);
        }

        gameObject.SetActive(true);
        // Each call replaces the earlier flag and callbacks, and passing null clears a callback.
        this.beSuccessPop = successpop;
        this.successAction = successAction;
        this.exitAction = exitCallBack;
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        // The steps run in this order: hide, resume time, open the success panel, then the exit
        // callback.
        if (beSuccessPop == true)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel(false);
        }
        if (exitAction != null)
            exitAction();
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

    public void BtnBuy()
    {

        Payment.GetInstance.CallBuyItemCharge(45, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.success)
            {
                BuyBack(true);
                Data.self.beChangeRole1 = true;
                // Because exitPanel runs first, after a purchase the exit callback fires before
                // the success callback.
                exitPanel();
                if (successAction != null)
                    successAction();
            }
        }, 45, 1, LPayReason.buyitem, true);
    }

    public static void BuyBack(bool buy)
    {
        if (beBuyGiftCJ)
            return;

        // Buys each tank index the player lacks, from 0 up to the length of _savePlayers. For
        // example, with four entries of which 0 and 2 are owned, only indices 1 and 3 are bought.
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Tank, i))
            {
                GameDataSave.BuyRole(RoleType.T_Tank, i);
            }
        }
        GameDataSave.BuyItem(45);
        beBuyGiftCJ = true;
        LPlayerUtils.Save("beBuyGiftCJ", beBuyGiftCJ ? 1 : 0);
    }

    /// <summary>
    /// Returns true if the bundle is already bought. Otherwise it returns true only when every tank
    /// index is owned, and then records the bundle as bought without any charge. With an empty
    /// _savePlayers array the loop never runs, so the bundle counts as bought.
    /// </summary>
    public static bool CheckBuy()
    {
        if (beBuyGiftCJ)
        {
            return true;
        }

        bool bCanBuy = true;
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Tank, i))
            {
                bCanBuy = false;
                break;
            }
        }

        if (bCanBuy)
        {
            GameDataSave.BuyItem(45);
            beBuyGiftCJ = true;
            LPlayerUtils.Save("beBuyGiftCJ", beBuyGiftCJ ? 1 : 0);
        }
        return bCanBuy;
    }
}
