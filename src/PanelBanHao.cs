/*
 * Finds the panel through UiMgr.self.GetPanel on first use and opens it only when AldeniaManager
 * allows; while enabled it registers a depth order and a back action, which are undone in reverse
 * on disable.
 */
using UnityEngine;

/// <summary>
/// 版号界面：只在AldeniaManager.GetIsShowBanHao()为true时（联通卡或联通渠道）显示
/// </summary>
public class PanelBanHao : MonoBehaviour
{
    public static PanelBanHao self;
    const string panelName = "PanelBanHao";

    public static void OpenPanel()
    {
        if (!AldeniaManager.GetInstance.GetIsShowBanHao()) return;
        // Awake also sets self, so this lookup runs only until the panel's object has woken once.
        if (self == null)
        {
            Transform tran = UiMgr.self.GetPanel(panelName);
            if (tran)
                self = tran.GetComponent<PanelBanHao>();
        }
        if (self) self.openPanel();
    }

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
    }

    void OnDisable()
    {
        // Pops the depth order and the back action together, matching the two pushes in OnEnable.
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1) UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);
    }
}
