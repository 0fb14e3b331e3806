/*
 * Shows a two-stage gift panel: a free reward that, once claimed, turns the panel into a paid
 * offer, and a paid offer that can flip back to free a limited number of times as the player
 * passes chapters. Data.self.beGiftYSQPayment selects the stage and decides which item list,
 * buttons and tips are shown. openPanel may reset it before the intro plays. InitPanelAni hides
 * the buttons and blocks clicks, ShowDetials fills the item slots, and the ShowInitAni coroutine
 * pops each item in turn before enabling the buttons for the current stage. Claiming or buying
 * both go through BtnBuy, which updates the stage and then either replays the intro or closes the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using NotchSolution;

/// <summary>
/// 周主题积分赛的礼包
/// </summary>
public class PanelGiftYSQ : MonoBehaviour
{
    /// <summary>
    /// Key that OpenPanel passes to UiMgr.GetPanel to locate this panel's object.
    /// </summary>
    public const string panelName = "PanelGifYSQ_20";
    /// <summary>
    /// Cached instance, filled on the first OpenPanel call from the panel found by name and reused
    /// afterwards.
    /// </summary>
    public static PanelGiftYSQ self;

    /// <summary>
    /// Items granted by the free claim, and the list shown while the panel is in the free stage.
    /// </summary>
    public GameItemData[] freeGetData;

    /// <summary>
    /// Items only listed in the paid stage; the paid purchase itself grants the fixed amounts in
    /// BuyBack, not these entries.
    /// </summary>
    public GameItemData[] paymentData;

    public SpriteNumber priceNum;

    public Animator RedLibAni;

    public Button btnBack;
    public Button btnBuy;

    public Button btnGet;

    public Transform itemsParentTF;
    /// <summary>
    /// Item slots, parallel by index to itemImgs, itemNums and itemPartical; slots past the current
    /// item list are hidden in ShowInitAni.
    /// </summary>
    public RectTransform[] itemsTF;
    public Image[] itemImgs;

    public Text[] itemNums;

    public Transform[] itemPartical;

    [CNName("展示包月提示")]
    public GameObject showMonthTips;

    [CNName("普通按钮文字显示")]
    public GameObject normalBtnText;

    [CNName("包月按钮文字显示")]
    public GameObject monthBtnText;

    /// <summary>
    /// False from InitPanelAni until ShowInitAni finishes, so OnButtonClick ignores taps while the
    /// intro plays.
    /// </summary>
    bool canClick;

    /// <summary>
    /// Pay config for item 47, read once in Awake; only its priceInRMB is used, for the price
    /// display.
    /// </summary>
    LPayItem payItem;

    /// <summary>
    /// Callback from OpenPanel, run only after a successful paid purchase and never after the free
    /// claim.
    /// </summary>
    private Action successAction;

    /// <summary>
    /// 打开界面
    /// </summary>
    public static void OpenPanel(Action successAction = null)
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelGiftYSQ>();
            }
        }
        self.openPanel(successAction);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnGet.gameObject).onClick = OnButtonClick;

        payItem = PaymentConfig.GetPayConfigItem(47, 1, DealPayReason.BUY);
    }

    void OnEnable()
    {
        // Pushes a handler that closes this panel; OnDisable removes the last entry, so each show
        // and hide stays paired.
        UiMgr.self.PanelAction.Add(delegate ()
        {
            BtnBack();
        });

        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    void Update()
    {
        // Loops the red-packet animation: once the one-shot readpacket state reaches its end,
        // hongbao1 is played from its beginning.
        AnimatorStateInfo asInfo = RedLibAni.GetCurrentAnimatorStateInfo(0);
        if (asInfo.IsName("readpacket") && asInfo.normalizedTime >= 1.0f)
        {
            RedLibAni.Play("hongbao1", -1, 0f);
        }

    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void openPanel(Action successAction = null)
    {
        gameObject.SetActive(true);
        
        this.successAction = successAction;

        // Flips a paid-stage panel back to free when fewer than two such resets have happened and
        // the saved chapter mark differs from the current passed chapter plus two. Example: a free
        // claim at passed chapter 5 saved 7; reopening at chapter 5 keeps the paid stage, while
        // reopening at chapter 6 gives 8, so the free stage returns and the reset count goes from
        // 0 to 1.
        if (Data.self.beGiftYSQPayment && Data.self.saveGetGiftYSQFree < 2 && Data.self.saveGiftYSQPassChapter != GameDataSave.GetPassChapterI() + 2)
        {
            // Records the new mark, so reopening without passing another chapter does not reset
            // again.
            Data.self.saveGiftYSQPassChapter = GameDataSave.GetPassChapterI() + 2;

            Data.self.saveGetGiftYSQFree++;
            Data.self.beGiftYSQPayment = false;

            Data.self.SetSaveData();
        }

        InitPanelAni();

        ShowBtnUI();
    }

    void ShowBtnUI()
    {
        // Month gift info 15 picks which button label object is shown; exactly one of the two is
        // active afterwards.
        if (AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(15))
        {
            //单原价
            normalBtnText.SetActive(false);
            //双原价
            monthBtnText.SetActive(true);
        }
        else
        {
            normalBtnText.SetActive(true);
            monthBtnText.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void InitPanelAni()
    {
        // Blocks clicks and hides the items and all buttons until ShowInitAni reveals them again.
        canClick = false;

        itemsParentTF.gameObject.SetActive(false);

        btnBack.gameObject.SetActive(false);
        btnBuy.gameObject.SetActive(false);

        btnGet.gameObject.SetActive(false);

        // Restarts the red-packet animation from time zero on layer 0; Update then chains it into
        // the looping state.
        RedLibAni.Play("readpacket", 0, 0);

        ShowDetials();

        StartCoroutine(ShowInitAni());

    }

    public void ShowDetials()
    {
        priceNum.setNumber(payItem.priceInRMB);

        // Picks the list for the current stage; slots beyond its length keep their old content,
        // and ShowInitAni hides them.
        GameItemData[] getItems = Data.self.beGiftYSQPayment ? paymentData : freeGetData;

        for (int i = 0; i < itemImgs.Length; i++)
        {
            if (i < getItems.Length)
            {
                itemImgs[i].sprite = Constant.getItemImg((int)getItems[i].itemEnum);
                // itemNums is indexed with the same i, so it needs at least as many entries as
                // itemImgs.
                itemNums[i].text = "x" + getItems[i].itemNum;
            }
        }
    }

    IEnumerator ShowInitAni()
    {
        yield return new WaitForSeconds(0.1f);

        itemsParentTF.gameObject.SetActive(true);

        GameItemData[] getItems = Data.self.beGiftYSQPayment ? paymentData : freeGetData;
        float delaytime = 0f;
        for (int i = 0; i < itemsTF.Length; i++)
        {
            if (i < getItems.Length)
            {
                itemsTF[i].gameObject.SetActive(true);

                itemPartical[i].gameObject.SetActive(false);

                // Starts each visible item near zero scale so that ShowItemAni can pop it up.
                itemsTF[i].localScale = new Vector3(0.01f, 0.01f, 0.01f);
                StartCoroutine(ShowItemAni(delaytime, i));

                // Staggers items by 0.2 s: with three items they start at 0, 0.2 and 0.4 s, and
                // delaytime ends at 0.6 s.
                delaytime += 0.2f;
            }
            else
            {
                itemsTF[i].gameObject.SetActive(false);
            }

        }

        // The buttons appear after the full stagger, 0.6 s in the three-item example, while the
        // last item's 0.35 s bounce is still running.
        yield return new WaitForSeconds(delaytime);

        // The paid stage shows the back and buy buttons plus the month tip; the free stage shows
        // only the claim button.
        if (Data.self.beGiftYSQPayment)
        {
            btnBack.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(true);

            btnGet.gameObject.SetActive(false);

            showMonthTips.SetActive(true);
        }
        else
        {
            btnBack.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);

            btnGet.gameObject.SetActive(true);

            showMonthTips.SetActive(false);
        }

        canClick = true;

    }

    IEnumerator ShowItemAni(float delaytime, int index)
    {
        yield return new WaitForSeconds(delaytime);

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);

        itemPartical[index].gameObject.SetActive(true);

        // Bounce: scales to 1.2 over 0.2 s, then to 0.9 over 0.1 s, then settles at 1 over 0.05 s,
        // 0.35 s in all.
        itemsTF[index].DOScale(1.2f, 0.2f).OnComplete(delegate ()
        {
            itemsTF[index].DOScale(0.9f, 0.1f).OnComplete(delegate ()
            {
                itemsTF[index].DOScale(1, 0.05f);
            });

        });
    }

    private void OnButtonClick(GameObject go)
    {
        if (!canClick)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject)
        {
            BtnBuy();
        }
        else if (go == btnGet.gameObject)
        {
            // The claim button shares BtnBuy, whose free-stage branch grants the free items.
            BtnBuy();
        }
    }

    public void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        // The paid stage charges pay item 47; the free stage grants freeGetData and switches to
        // the paid stage.
        if (Data.self.beGiftYSQPayment)
        {
            Payment.GetInstance.CallBuyItemCharge(47, delegate (PayResult payResult, int num, int payType)
            {
                // Only a SUCCESS result changes state; any other code leaves the panel open and
                // unchanged.
                if (payResult.code == PayResultCode.SUCCESS)
                {
                    // Clearing the flag makes the next open show the free stage again.
                    Data.self.beGiftYSQPayment = false;

                    BuyBack(true);

                    exitPanel();

                    if(successAction!=null)
                    {
                        successAction();
                    }
                }
            }, 47, 1, LPayReason.BUY, true);
        }
        else
        {
            // Sets the paid stage and the chapter mark together, so openPanel will not flip back
            // to free until the passed chapter changes.
            Data.self.beGiftYSQPayment = true;

            Data.self.saveGiftYSQPassChapter = GameDataSave.GetPassChapterI() + 2;

            for (int i = 0; i < freeGetData.Length; i++)
            {
                LItemManager.Instance.AddItem((int)freeGetData[i].itemEnum, freeGetData[i].itemNum);
            }


			Data.self.SetSaveData();

            // Replays the intro, which now reads the paid stage and shows paymentData with the buy
            // buttons.
            InitPanelAni();
        }
    }

    /// <summary>
    /// Grants the paid rewards as fixed item amounts, refreshes the displayed data and records
    /// purchase 47. It does not touch the stage flag and does not close the panel.
    /// </summary>
    public static void BuyBack(bool buy)
    {
        LItemManager.Instance.AddItem(2, 3000);
        LItemManager.Instance.AddItem(1, 300);
  
        Data.self.ShowUpdateUI();
        GameDataSave.BuyItem(47);
    }
}
