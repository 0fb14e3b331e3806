/*
 * Presents a one-time paid gift pack whose price record is read once in Awake from PaymentConfig.
 * openPanel stores an optional success callback and, depending on the build channel, switches
 * between an image and a price number and picks the cost icons. Both buy buttons request the same
 * charge. On success, BuyBack grants three item entries once, saves the bought flag, closes the
 * panel and runs the callback. Disabling the panel destroys it and clears self, so the next
 * OpenPanel finds a new instance by name.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PanelGiftQGLW : MonoBehaviour
{
    public const string panelName = "PanelGiftQGLW_0.1";
    public static PanelGiftQGLW self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;

    [CNName("普通按钮文字显示")]
    public GameObject normalBtnText;
    [CNName("包月按钮文字显示")]
    public GameObject monthBtnText;

    public Transform img01_YG;
    public SpriteNumber costnum_YG;
    public Image costImg_YG;
    public Image costImg_KS;

    public Sprite[] costImgItems;

    /// <summary>
    /// Filled in Awake, so it must exist before openPanel reads priceInRMB for the UUC price
    /// display.
    /// </summary>
    LPayItem payItem;

    System.Action successAction;
    public static bool beBuyGiftQGLW;

    public static void OpenPanel(System.Action successAction = null)
    {
        if (self == null)
        {
            Transform trans = UiMgr.self.GetPanel(panelName);
            if (trans)
            {
                self = trans.GetComponent<PanelGiftQGLW>();
            }
        }
        self.openPanel(successAction);
    }

    private void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
        payItem = PaymentConfig.GetPayConfigItem(48, 1, DealPayReason.buyitem, true);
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

        // Every close destroys the panel, so openPanel always starts from a freshly looked-up
        // instance rather than a reused one.
        GameObject.DestroyObject(gameObject);
        self = null;
    }

    public void openPanel(System.Action successAction = null)
    {
        gameObject.SetActive(true);
        this.successAction = successAction;

        // For UUC, img01_YG is hidden, the price is shown as a number cast to int, and both cost
        // images use costImgItems[1]. Other channels show img01_YG, hide the number and use
        // costImgItems[0], so costImgItems needs at least two sprites.
        if (InitSet.self.buildChannel == BuildChannnel.UUC)
        {
            img01_YG.gameObject.SetActive(false);
            costnum_YG.gameObject.SetActive(true);
            costnum_YG.setNumber((int)payItem.priceInRMB);

            costImg_YG.sprite = costImgItems[1];
            costImg_KS.sprite = costImgItems[1];
        }
        else
        {
            img01_YG.gameObject.SetActive(true);
            costnum_YG.gameObject.SetActive(false);

            costImg_YG.sprite = costImgItems[0];
            costImg_KS.sprite = costImgItems[0];
        }
        // Button text is refreshed on each open, so it reflects the monthly gift state at that
        // moment.
        ShowBtnUI();
    }

    private void ShowBtnUI()
    {
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(5))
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

    /// <summary>
    /// Every click plays the back sound before the handler branches, so the buy buttons play it
    /// too.
    /// </summary>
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
        // Only a success code grants the pack and closes the panel; a failure or cancel leaves it
        // open.
        Payment.GetInstance.CallBuyItemCharge(48, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.success)
            {
                BuyBack(true);
                exitPanel();
                if (successAction != null)
                    successAction();
            }
        }, 48, 1, LPayReason.buyitem, true);
    }

    public static void BuyBack(bool buy)
    {
        // This guard makes the grant happen once, even if a success arrives twice.
        if (beBuyGiftQGLW)
            return;

        GameDataSave.BuyItem(48);
        LItemManager.Instance.AddItem(1, 10);
        LItemManager.Instance.AddItem(2, 5000);
        LItemManager.Instance.AddItem(30, 10);
        Data.self.ShowUpdateUI();

        beBuyGiftQGLW = true;
        // The flag is stored as 1 or 0 under a key matching the field name.
        LPlayerUtils.Save("beBuyGiftQGLW", beBuyGiftQGLW ? 1 : 0);
    }
}
