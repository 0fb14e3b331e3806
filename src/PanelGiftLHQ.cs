/*
 * Offers a one-time paid gift pack. OpenPanel finds the panel by name through UiMgr, shows it and
 * stores an optional callback for a successful purchase. Both buy buttons start the same charge;
 * on a success result BuyBack grants the items, the panel closes and the callback runs. The bought
 * flag is static and saved through LPlayerUtils, so a repeat BuyBack grants nothing. Disabling the
 * panel destroys it and clears self, so each opening works on a freshly found instance.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PanelGiftLHQ : MonoBehaviour
{
    /// <summary>
    /// Name passed to UiMgr.GetPanel to locate this panel.
    /// </summary>
    public const string panelName = "PanelGiftLHQ_0.01";
    public static PanelGiftLHQ self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;

    [CNName("普通按钮文字显示")]
    public GameObject normalBtnText;
    [CNName("包月按钮文字显示")]
    public GameObject monthBtnText;

    public Transform img01_YG;

    System.Action successAction;
    /// <summary>
    /// Static, so BuyBack can check it without an instance; once it is true, later grants are
    /// skipped.
    /// </summary>
    public static bool beBuyGiftLHQ;

    public static void OpenPanel(System.Action successAction = null)
    {
        if (self == null)
        {
            Transform trans = UiMgr.self.GetPanel(panelName);
            if (trans)
            {
                self = trans.GetComponent<PanelGiftLHQ>();
            }
        }
        self.openPanel(successAction);
    }

    private void Awake()
    {
        // All three buttons share one handler, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
    }

    private void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            this.BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

        // Any close destroys the instance, including the one through the PanelAction callback.
        // Clearing self makes the next OpenPanel look the panel up again.
        GameObject.DestroyObject(gameObject);
        self = null;
    }

    public void openPanel(System.Action successAction = null)
    {
        gameObject.SetActive(true);
        this.successAction = successAction;

        // The UUC build channel hides img01_YG; every other channel shows it.
        if (InitSet.self.buildChannel == BuildChannnel.UUC)
        {
            img01_YG.gameObject.SetActive(false);
        }
        else
        {
            img01_YG.gameObject.SetActive(true);
        }

        ShowBtnUI();
    }

    private void ShowBtnUI()
    {
        // Exactly one of the normal and monthly button texts is active after this.
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(21))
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


    public void exitPanel()
    {
        gameObject.SetActive(false);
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
        // Only a success result is handled; any other result leaves the panel open and grants
        // nothing.
        Payment.GetInstance.CallBuyItemCharge(56, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.success)
            {
                BuyBack(true);
                exitPanel();
                if (successAction != null)
                    successAction();
            }
        }, 56, 1, LPayReason.buyitem, true);
    }

    public static void BuyBack(bool buy)
    {
        // This guard keeps a repeated call from adding the items a second time.
        if (beBuyGiftLHQ)
            return;

        GameDataSave.BuyItem(56);
        LItemManager.Instance.AddItem(2, 1000);
        LItemManager.Instance.AddItem(1, 2);
        Data.self.ShowUpdateUI();

        beBuyGiftLHQ = true;
        // The flag is stored as 1 or 0 under a key with the same name as the field.
        LPlayerUtils.Save("beBuyGiftLHQ", beBuyGiftLHQ ? 1 : 0);
    }
}
