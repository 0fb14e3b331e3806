/*
 * Shows a shop panel with three scroll views, only one visible at a time, reached through a static
 * self reference. OpenPanel first looks for a "Shop" child under the UI canvas and otherwise
 * instantiates the "Shop" resource, then activates it with the first view shown. While the panel
 * is enabled it holds a close callback on UiMgr's PanelAction list and a depth entry in UiDepth,
 * and it drops both when disabled, so enabling and disabling must stay paired. The tab buttons
 * play a sound and switch the view; the back button also sends a page log chosen by which
 * selection panel is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class PanelGameShop : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; OpenPanel uses null here to choose between finding the panel and
    /// instantiating it.
    /// </summary>
    public static PanelGameShop self;

	public GoldScrollView goldScrollView;
	public DiamondScrollView diamondScrollView;
	public GiftScrollView giftScrollView;

    /// <summary>
    /// activeSelf checks only this object's own flag, so a panel under an inactive parent still
    /// counts as active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform trans = UiMgr.self.uiCanvas.transform.Find("Shop");
            if (trans)
            {
                self = trans.GetComponent<PanelGameShop>();
            }
        }
        if (self == null)
        {
            GameObject go = Instantiate(Resources.Load("Shop")) as GameObject;
            // Passing false for worldPositionStays keeps the prefab's layout relative to the
            // canvas instead of its world position.
            go.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            go.transform.GetComponent<PanelGameShop>().openPanel();
        }
        else
        {
            self.openPanel();
        }
    }

    private void Awake()
    {
        self = this;
    }

    private void OnEnable()
    {
        // OnDisable removes the last entry of this list, not this closure, so panels are expected
        // to close in the reverse order they opened.
        UiMgr.self.PanelAction.Add(() =>
        {
            this.exitPanel();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        // The count guard avoids RemoveAt(-1) when the list is already empty.
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }


    public void openPanel()
    {
        gameObject.SetActive(true);
        ShowViewIndex(0);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    public void BtnBack()
    {
        // Only the first active panel in this order is logged; if none of the three is active, no
        // log is sent, but the sound and exit still happen.
        if (PanelSelectTank.bePanelActive())
        {
            Logment.GetInstance.SendPageLog(false, "返回按钮", "熊大坦克选择界面");
        }
        else if (PanelSelectPlane.bePanelActive())
        {
            Logment.GetInstance.SendPageLog(false, "返回按钮", "熊二飞机选择界面");
        }
        else if (PanelSelectChapter.bePanelActive())
        {
            Logment.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }

    public void BtnGold()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(0);
    }

    public void BtnDiamond()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(1);
    }

    public void BtnGift()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(2);
    }

    /// <summary>
    /// All three views are hidden first, so exactly one ends up active. Any index other than 0 or 1
    /// falls through to the gift view; for example, ShowViewIndex(5) or ShowViewIndex(-1) shows the
    /// gift view.
    /// </summary>
    public void ShowViewIndex(int index)
    {
        goldScrollView.gameObject.SetActive(false);
        diamondScrollView.gameObject.SetActive(false);
        giftScrollView.gameObject.SetActive(false);

        if (index == 0)
            goldScrollView.gameObject.SetActive(true);
        else if (index == 1)
            diamondScrollView.gameObject.SetActive(true);
        else
            giftScrollView.gameObject.SetActive(true);
    }
}
