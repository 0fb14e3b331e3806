/*
 * Fills the title with the current gift title from MonthGiftManager.self and the body with a fixed
 * notice, once in Awake; ClosePanel hides it through UiMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthInfoWindow : MonoBehaviour
{
    public const string PanelName = "MonthGiftInfoWindows";
    [CNName("包月礼包标题")]
    public Text titleTextUI;
    [CNName("说明信息显示UI")]
    public Text infoTextUI;

    void Awake()
    {
        ShwoUIInfo();
    }
    private void ShwoUIInfo()
    {
        titleTextUI.text = MonthGiftManager.self.title;

        var str =
            "1、本业务为沃商店沃玩+会员业务，如不退订，次月自动续订，自然月扣费\n" +
            "2、如需退订，可编辑短信TD至10600000000，或拨打客服电话400-000-0000进行退订。\n" +
            "3、沃玩+会员协议请详见付费页面。";
        infoTextUI.text = str;
    }

    public void ClosePanel()
    {
        UiMgr.self.HidePanel(PanelName);
    }
}
