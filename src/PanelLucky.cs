/*
 * Drives the draw menu with two modes, index 0 (normal) and 1 (special), each with its own daily
 * counter kept in static fields and PlayerPrefs. Opening the panel reloads both counters,
 * resetting them when the stored day of year differs from today, then refreshes the
 * remaining-count labels. A draw click checks the daily cap and spends the mode's cost. On success
 * it bumps the counter and hands off to PanelLuckyGet to roll rewards; on failure it opens a
 * purchase panel. PanelLuckyGet calls back into the static check and counter methods for repeat
 * draws.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelLucky : PanelBase {
	public const string panelName = "Lucky";
	public static PanelLucky self;
	public Button btnBack;
	public Button btnFind;
	public Button btnSpecialFind;
	public ShowCostBtn nomalReward;
	public ShowCostBtn specialReward;
	public Text nomalLimitNum;
	public Text specialLimitNum;

	/// <summary>
	/// Draws used today per mode, shared with PanelLuckyGet, and current only after openPanel has
	/// reloaded them.
	/// </summary>
	public static int curNomalLuckLimitNum;
	public static int curSpeicalLuckLimitNum;
	/// <summary>
	/// Day of year of the last reset, stored as a float in PlayerPrefs and compared with
	/// DateTime.Now.DayOfYear.
	/// </summary>
	private static float lastNomalLuckDayTm;
	private static float lastSpeicalLuckDayTm;

	public static bool bePanelActive(){
		if (null == self || self.gameObject.activeSelf == false) {
			return false;
		}
		return true;
	}

	public static void OpenPanel(){
		// self is resolved from UiMgr on first use; the call after this block needs GetPanel to
		// have found the panel.
		if (null == self) {
			Transform tf = UiMgr.self.GetPanel(panelName);
			if (tf) {
				self = tf.GetComponent<PanelLucky> ();
			}
		}
		self.openPanel ();
	}

	void Awake(){
		//注册点击事件
		AddBtnEventListener(new GameObject[]{
			btnBack.gameObject,
			btnFind.gameObject,
			btnSpecialFind.gameObject
		});

		SetBtnBack ();
	}

	// Use this for initialization
	void Start () {
		// Entry 0 configures the normal button and entry 1 the special one, so costLuckyDatas
		// needs at least two entries.
		nomalReward.setShowBtn (LuckyData.self.costLuckyDatas[0].payType, LuckyData.self.costLuckyDatas[0].costNums);
		specialReward.setShowBtn (LuckyData.self.costLuckyDatas[1].payType, LuckyData.self.costLuckyDatas[1].costNums);
	}

	void OnEnable () {
		//设置ui层级
		UiDepth.self.SetPanelDepthOrder(gameObject);
		// Registers a back action for this panel; OnDisable removes the last entry, so panels are
		// expected to close in the reverse order they opened.
		UiMgr.self.PanelAction.Add (delegate {
			BtnBack ();
		});
	}

	void OnDisable(){
		UiDepth.self.RemovePanelDepthOrder ();
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
		}
	}


	private void openPanel(){
		this.gameObject.SetActive (true);
		// Counters are reloaded, with any day rollover applied, before the labels are built from
		// them.
		PanelLucky.GetNomalLuckLimitNum ();
		PanelLucky.GetSpeicalLuckLimitNum ();
		updateLimitNum ();
	}

	private void exitPanel(){
		this.gameObject.SetActive (false);
	}

	public void updateLimitNum(){
		// A cap of zero or less hides both labels and makes the check methods return false, so
		// draws are unlimited. Example: cap 5 with 2 used shows 3 remaining.
		if (InitSet.self.LimitLuckNum > 0) {
			if(PanelLucky.CheckNomalLuckLimitNum()){
				nomalLimitNum.text = "今日普通寻宝次数已达上限";
			} else {
				nomalLimitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - curNomalLuckLimitNum) + "次";
			}
			nomalLimitNum.gameObject.SetActive (true);
		} else {
			nomalLimitNum.gameObject.SetActive (false);
		}

		if (InitSet.self.LimitLuckNum > 0) {
			if(PanelLucky.CheckSpeicalLuckLimitNum()){
				specialLimitNum.text = "今日神秘夺宝次数已达上限";
			} else {
				specialLimitNum.text = "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - curSpeicalLuckLimitNum) + "次";
			}
			specialLimitNum.gameObject.SetActive (true);
		} else {
			specialLimitNum.gameObject.SetActive (false);
		}
	}

	protected override void OnButtonClick (GameObject go){
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject) {
			BtnBack ();
		} else if (go == btnFind.gameObject) {
			BtnFind (0);//普通寻宝
		} else if (go == btnSpecialFind.gameObject) {
			BtnFind (1);//特殊寻宝
		}
	}

	public override void BtnBack()
	{
		exitPanel();
	}
		

	public void BtnFind(int index){
		//打点
		if (index == 0) {
			Logment.GetInstance.SendPageLog (false, "寻宝", "普通寻宝");
		} else if (index == 1) {
			Logment.GetInstance.SendPageLog (false, "夺宝", "神秘夺宝");
		}

		// The cap is checked before any cost is spent.
		if(index == 0 && PanelLucky.CheckNomalLuckLimitNum()){
			UiMgr.self.panelShowTips.ShowWordTips ("今日普通寻宝次数已达上限");
			return;
		} else 	if(index == 1 && PanelLucky.CheckSpeicalLuckLimitNum()){
			UiMgr.self.panelShowTips.ShowWordTips ("今日神秘夺宝次数已达上限");
			return;
		}
		// UseItem is the spend step; only a true result counts toward the daily cap and opens the
		// result panel, which then rolls findNums rewards.
		if (LItemManager.Instance.UseItem (ItemID.GetPayTypeItemId(LuckyData.self.costLuckyDatas [index].payType), LuckyData.self.costLuckyDatas [index].costNums, LogData.Get (LPayReason.Luck, 42, 1, -1))) {
			PanelLucky.AddLuckLimitNum (index);
			updateLimitNum ();
			PanelLuckyGet.OpenPanel (index);
			PanelLuckyGet.self.getTreasureReward (LuckyData.self.costLuckyDatas [index].findNums);
		} else {
			// Not enough currency: the shop item depends on whether the mode pays with diamonds,
			// and the panel shown depends on the special-user checks.
			int shopItemID = LuckyData.self.costLuckyDatas [index].payType == PayTypeEnum.Diamond ? 53 : 51;
			if((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser){
				PanelGiftNoNormal.OpenPanel (shopItemID, RoleType.T_Tank, 0, delegate {}); 
			}else{
				PanelRMBTips.OpenPanel (shopItemID,42 + index,null,false); 
			}
		}
	}

	public static bool CheckNomalLuckLimitNum(){
		// Returns true only when a positive cap is set and today's count has reached it.
		if(InitSet.self.LimitLuckNum <= 0){
			return false;
		}
		if (curNomalLuckLimitNum >= InitSet.self.LimitLuckNum) {
			return true;
		}
		return false;
	}

	public static void AddLuckLimitNum(int index){
		if (index == 0) {
			curNomalLuckLimitNum += 1;
			// Each increment is persisted at once, so the count survives a restart on the same
			// day.
			PlayerPrefs.SetInt ("curNomalLuckLimitNum",curNomalLuckLimitNum);
		} else {
			curSpeicalLuckLimitNum += 1;
			PlayerPrefs.SetInt ("curSpeicalLuckLimitNum",curSpeicalLuckLimitNum);
		}
	}

	private static void GetNomalLuckLimitNum(){
		curNomalLuckLimitNum = PlayerPrefs.GetInt("curNomalLuckLimitNum", 0);
		lastNomalLuckDayTm = PlayerPrefs.GetFloat("lastNomalLuckDayTm", 0);
		// Example: stored day 45 and today 46 resets the count to 0 and stores 46; if today is 45
		// the stored count is kept.
		if (lastNomalLuckDayTm != DateTime.Now.DayOfYear) {
			curNomalLuckLimitNum = 0;
			lastNomalLuckDayTm = DateTime.Now.DayOfYear;
			PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
			PlayerPrefs.SetFloat("lastNomalLuckDayTm", lastNomalLuckDayTm);
		}
	}

	public static bool CheckSpeicalLuckLimitNum(){
		if(InitSet.self.LimitLuckNum <= 0){
			return false;
		}
		if (curSpeicalLuckLimitNum >= InitSet.self.LimitLuckNum) {
			return true;
		}
		return false;
	}

	private static void GetSpeicalLuckLimitNum(){
		curSpeicalLuckLimitNum = PlayerPrefs.GetInt("curSpeicalLuckLimitNum", 0);
		lastSpeicalLuckDayTm = PlayerPrefs.GetFloat("lastSpeicalLuckDayTm", 0);
		if (lastSpeicalLuckDayTm != DateTime.Now.DayOfYear) {
			curSpeicalLuckLimitNum = 0;
			lastSpeicalLuckDayTm = DateTime.Now.DayOfYear;
			PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
			PlayerPrefs.SetFloat("lastSpeicalLuckDayTm", lastSpeicalLuckDayTm);
		}
	}
}
