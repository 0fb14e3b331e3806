/*
 * Offers to refill energy with diamonds. On enable it computes how many points are missing from
 * EnargyMgr's maximum and shows that count and its diamond cost. It also registers with UiMgr's
 * back-action list and UiDepth, and undoes both on disable. Buying spends item 1 for all missing
 * points at once; if that fails, special users go to a gift panel and others to an RMB tips panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelHeartTips : MonoBehaviour {
	
	public int HEART_COST_NUM;//1个体力的钻石价值
	public Text tipWord;
	public SpriteNumber buyHeartNums;
	public SpriteNumber costDiamondNums;
	public Button btnBack;
	public Button btnBuy;
	
	
	private int heartnum;
	
	public const string panelName = "PanelheartTips";
	public static PanelHeartTips self;
	
	public static void OpenPanel()
	{
        if (PanelHeartTips.self == null)
        {
            Transform tfPanel = UiMgr.self.GetPanel(panelName);
            if (tfPanel)
            {
                PanelHeartTips.self = tfPanel.GetComponent<PanelHeartTips>();
            }
        }
        // If GetPanel found nothing, self stays null when this call is made.
        PanelHeartTips.self.openPanel();
	}
	
	void Awake()
	{
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
	}
	
	void OnEnable()
	{
        UiMgr.self.PanelAction.Add(delegate { exitPanel(); });
		showDetials();
		UiDepth.self.SetPanelDepthOrder(gameObject);
	}
	
	void OnDisable()
	{
        // Pops the last back action, on the assumption that the one pushed in OnEnable is still on
        // top.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
		UiDepth.self.RemovePanelDepthOrder();
		
	}
	
	public void openPanel()
	{
		this.gameObject.SetActive(true);
	}
	
	public void exitPanel()
	{
		this.gameObject.SetActive(false);
	}
	
	void showDetials()
	{

		tipWord.text = "购买1体力需要" + HEART_COST_NUM + "钻石";


        // The missing amount is MAX_NUM minus the count of item 3. For example, MAX_NUM 5 with 2
        // held gives 3, which costs 30 when HEART_COST_NUM is 10.
        heartnum = EnargyMgr.self.MAX_NUM - LItemManager.Instance.GetItem(3).Count;
		buyHeartNums.setNumber(heartnum);
		
		costDiamondNums.setNumber(heartnum * HEART_COST_NUM);
		
	}
	
	void OnButtonClick(GameObject go)
	{
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		
		if (go == btnBack.gameObject)
		{
			BtnBack();
		}
		else if (go == btnBuy.gameObject)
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


        // Energy is added, data saved and the panel closed only when UseItem reports success.
        if (LItemManager.Instance.UseItem(1, heartnum * HEART_COST_NUM, LogData.Get(LPayReason.BasePrice, 3, 1)))
        {


            EnargyMgr.self.AddEnargy(heartnum);
            Data.self.SetSaveData();
            exitPanel();

        }
        else if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser())
            || Data.self.isSimulateSpecialUser)
        {
            PanelGiftNoNormal.OpenPanel(53, RoleType.T_Tank, 0, () => { });
        }
        else
        {
            PanelRMBTips.OpenPanel(53, 3, null);
            return;
        }
    }

    
}
