/*
 * Daily online reward panel that grants 100 gold once per calendar day and keeps the claimed flag
 * in PlayerPrefs. The static OpenPanel first refreshes hasGetOnlineReward from PlayerPrefs,
 * resetting it when the stored day differs from today. It then shows the single instance, loading
 * the prefab from Resources the first time. Closing by either button hides the panel, calls
 * PanelSevenLogin.showSevenLogin, and opens PanelBanHao when that returns false.
 */
using UnityEngine;


public class PanelOnlineReward : MonoBehaviour {


    public static PanelOnlineReward self;
    /// <summary>
    /// 保存在线奖励状态
    /// </summary>
    public const string SaveOnlineReward = "HasGetOnlineReward";

    /// <summary>
    /// 保存在线奖励相关的日期
    /// </summary>
	public const string SaveDay = "PanelOnlineRewardDay";

    /// <summary>
    /// Mirrors the stored SaveOnlineReward value, where 1 means claimed. getOnlineRewardData loads
    /// it and BtnReward sets it on claiming.
    /// </summary>
    public static bool hasGetOnlineReward = false;

    #region  Public

    public static void OpenPanel() {
        getOnlineRewardData();
        if (self == null) {
            GameObject Onlinec = (GameObject)Instantiate(Resources.Load("PanelOnlineReward"));
            Onlinec.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            Onlinec.transform.GetComponent<PanelOnlineReward>().openPanel();
        } else {
            self.openPanel();
        }
    }
    #endregion

    #region  Private

    void Awake() {
        self = this;
    }

    void OnEnable()
    {
		WDebug.WLog("打开在线奖励界面");
        // Registers the panel with UiDepth while it is shown. OnDisable removes the entry again.
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
    }

    void OnDisable()
    {
		UiDepth.self.RemovePanelDepthOrder();		
    }

    public void openPanel() {
        this.gameObject.SetActive(true);
    }
    //领取奖励
    public void BtnReward()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        Payment.GetInstance.InitOperator(false);
		WDebug.WLog("hasGetOnlineReward", hasGetOnlineReward);
        // A second press on the same day only shows the already-claimed tip. The claim path sets
        // the flag and writes 1 before closing, so a reopened panel reads the reward as claimed.
        if (hasGetOnlineReward)
        {
			WDebug.WLog("已获取奖励_" + hasGetOnlineReward);
            
            this.gameObject.SetActive(false);
            UiMgr.self.panelShowTips.ShowWordTips("今日奖励已领取");
            if (PanelSevenLogin.showSevenLogin() == false) {
                PanelBanHao.OpenPanel();
            }
        }
        else
        {
			WDebug.WLog("获取奖励_" + hasGetOnlineReward);
            hasGetOnlineReward = true;
            LItemManager.Instance.AddItem((int)GItemType.Gold,100);
            saveOnlineRewardData(1);
            this.gameObject.SetActive(false);
            UiMgr.self.panelShowTips.ShowWordTips("领取成功");            
            if (PanelSevenLogin.showSevenLogin() == false) {
                PanelBanHao.OpenPanel();
            }

        }
    }

    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        this.gameObject.SetActive(false);
        if (PanelSevenLogin.showSevenLogin() == false) {
            PanelBanHao.OpenPanel();
        }
        Payment.GetInstance.InitOperator(true);
    }

    /// <summary>
    /// 保存在线奖励状态到本地
    /// </summary>
    /// <param name="rewardState"></param>
    public static void saveOnlineRewardData(int rewardState)
    {
        WDebug.WLog("保存在线奖励领取状态_" + rewardState);       
        PlayerPrefs.SetInt(SaveOnlineReward, rewardState);
        WDebug.WLog("读取保存的在线奖励状态_" + PlayerPrefs.GetInt(SaveOnlineReward));
    }

    public static void getOnlineRewardData()
    {
        // The check compares DayOfYear values. If the stored value is 45 and today is 46, the
        // state resets to 0 and 46 is stored. If the stored value is already 46, a claimed state
        // stays as it is. A missing key also counts as a new day.
        if (PlayerPrefs.HasKey(SaveDay) == false || PlayerPrefs.GetInt(SaveDay) != System.DateTime.Now.DayOfYear)
        {
			WDebug.WLog("重置领取状态");
            saveOnlineRewardData(0);
            PlayerPrefs.SetInt(SaveDay, System.DateTime.Now.DayOfYear);
        }
		WDebug.WLog("读取在线奖励领取状态_1" + PlayerPrefs.GetInt(SaveOnlineReward), PlayerPrefs.HasKey(SaveOnlineReward));
        hasGetOnlineReward = PlayerPrefs.GetInt(SaveOnlineReward) == 1 ? true : false;
		WDebug.WLog("读取在线奖励领取状态_2" + hasGetOnlineReward);
    }
    #endregion


}
