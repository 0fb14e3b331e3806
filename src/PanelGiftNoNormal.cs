/*
 * Shows a single purchase offer chosen by item id and runs the purchase. OpenPanel caches the
 * panel, stores the item, role and success callback, activates the panel and shows the matching
 * offer. The buy button then charges through Payment or, for the role level-up item, through Data.
 * A successful purchase closes the panel and invokes the stored callback; otherwise the panel
 * stays open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftNoNormal : MonoBehaviour
{
    #region 通用

    public const string panelName = "PanelGiftNoNormal";
    public static PanelGiftNoNormal self;
    public GameObject btnBuyObj;
    public GameObject btnBackObj;
    public Text buyText;
    public GameObject[] giftShows;
    private int itemId;
    private RoleType roleType;
    private int roleI;
    private Action successAction;
    /// <summary>
    /// True only when the instance is cached and its own object is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void OpenPanel(int itemId, RoleType roleType, int roleI,Action successAction)
    {
        // The instance is looked up through UiMgr only while self is null, then cached for later
        // calls.
        if (self == null)
        {
            Transform UiPanel = UiMgr.self.GetPanel(panelName);
            if (UiPanel)
            {
                self = UiPanel.GetComponent<PanelGiftNoNormal>();
            }
        }
        self.openPanel(itemId, roleType, roleI, successAction);
    }

    private void Awake()
    {
        if (btnBuyObj)
        {
            EventTriggerListener.Get(btnBuyObj.gameObject).onClick = OnButtonClick;
        }

        if (btnBackObj)
        {
            EventTriggerListener.Get(btnBackObj.gameObject).onClick = OnButtonClick;

        }
    }
    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // OnEnable pushes an exit action onto UiMgr.PanelAction and OnDisable pops the last entry.
        // The list stays balanced as long as panels close in the reverse of the order they opened.
        UiMgr.self.PanelAction.Add(() => { exitPanel(); });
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
    /// /打开充值界面
    /// </summary>
    private void openPanel(int itemId, RoleType roleType, int roleI,Action successAction)
    {
        // These values must be stored before ShowDetials and BtnBuy read them.
        this.itemId = itemId;
        this.roleType = roleType;
        this.roleI = roleI;
        this.successAction = successAction;
        gameObject.SetActive(true);
        ShowDetials();
    }

    private void ShowDetials()
    {
        // All offers are hidden first so only one shows. giftShows needs at least five entries,
        // and an id outside 49–53 leaves every offer hidden and buyText unchanged.
        for (int i = 0; i < giftShows.Length; i++)
        {
            giftShows[i].SetActive(false);
        }
        switch (itemId)
        {
            case 49: buyText.text = "花费十元购买当前角色一键满级"; giftShows[0].SetActive(true); break;
            case 50: buyText.text = "花费六元购买金币30000"; giftShows[1].SetActive(true); break;
            case 51: buyText.text = "花费十八元购买金币150000"; giftShows[2].SetActive(true); break;
            case 52: buyText.text = "花费二元购买钻石20"; giftShows[3].SetActive(true); break;
            case 53: buyText.text = "花费十二元购买钻石180"; giftShows[4].SetActive(true); break;
        }
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    private void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBackObj)
        {
            exitPanel();
        }
        else if (go == btnBuyObj)
        {
            BtnBuy();
        }
    }
	
	public void BtnBuy()
    {
        // Ids 50 and 51, the coin offers, and 52 and 53, the diamond offers, differ only in the
        // third argument: 2 versus 1.
        if (itemId == 50 || itemId == 51)
        {
            Payment.GetInstance.CallBuyItemCharge(itemId, delegate (PayResult payResult, int num, int payType) {
                // Only a Success code closes the panel; any other result leaves it open with
                // nothing else done.
                if (payResult.code == PayResultCode.Success)
                {
                    exitPanel();
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
            }, 2, 1, LPayReason.Default);
        }
        else if (itemId == 52 || itemId == 53)
        {
            Payment.GetInstance.CallBuyItemCharge(itemId, delegate (PayResult payResult, int num, int payType) {
                if (payResult.code == PayResultCode.Success)
                {
                    exitPanel();
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
            }, 1, 1, LPayReason.Default);
        }
        else if (itemId == 49)
        {
            // Item 49 buys through Data for the stored role. Its failure callback is empty, so on
            // failure the panel stays open.
            Data.self.maxLVGameRoleBuy(roleType, roleI, delegate () {
                exitPanel();
                if (successAction != null)
                {
                    successAction();
                }
            }, delegate () {

            });
        }
    }
    #endregion
}
