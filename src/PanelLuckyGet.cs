/*
 * Shows the result of a draw and lets the player draw again in the same mode. openPanel records
 * the mode, caches its cost and hides the buttons. getTreasureReward then rolls the rewards,
 * grants them through LItemManager and starts one staggered pop-in coroutine per slot. Clicks are
 * ignored until the last slot's animation ends, which re-enables them and reveals the back and
 * again buttons. A repeat draw spends the cached cost, updates the counters and labels here and on
 * PanelLucky, and reuses the previous draw count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelLuckyGet : MonoBehaviour {
	public const string panelName = "PanelLuckyGet";
	public static PanelLuckyGet self;
	public Button btnBack;
	public Button btnFindAgain;
	public ShowCostBtn btnAgain;
	public Transform btnBackTF;
	public Transform btnAgainTF;
	public Text againCostWord;
	public Text limitNum;
	
	public Transform particle_reward;
	public Transform[] rewardItems;
	public Image[] rewardItemImg;
	public Text[] rewardItemNum;
	/// <summary>
	/// Mode index from openPanel, 0 normal or 1 special.
	/// </summary>
	private int luckGetIndex;
	/// <summary>
	/// Number of rewards in the current draw; the animation uses it to find the last slot and
	/// BtnAgain reuses it.
	/// </summary>
	private int luckGetNums;
	private PayTypeEnum payType;
	private int costNum;
	/// <summary>
	/// Gate for both buttons; set false by openPanel and getTreasureReward until the last reward
	/// animation finishes.
	/// </summary>
	private bool canClick;
    private bool beGetNomalRewardData;

	public static bool bePanelActive(){
		if (null == self || self.gameObject.activeSelf == false) {
			return false;
		}
		return true;
	}

	public static void OpenPanel(int index){
		if (null == self) {
			Transform tf = UiMgr.self.GetPanel(panelName);
			if (tf) {
				self = tf.GetComponent<PanelLuckyGet> ();
			}
		}
		self.openPanel (index);
	}
	
	void Awake(){
		//注册点击事件
		EventTriggerListener.Get(btnBack.gameObject).onClick = this.OnButtonClick;
		EventTriggerListener.Get(btnFindAgain.gameObject).onClick = this.OnButtonClick;
	}
	
	void OnEnable () {
		//设置ui层级
		UiDepth.self.SetPanelDepthOrder(gameObject);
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
	
	public void openPanel(int index){
		luckGetIndex = index;
		// Buttons stay hidden and inert until getTreasureReward finishes animating.
		canClick = false;
		this.gameObject.SetActive (true);
		btnBackTF.gameObject.SetActive (false);
		btnAgainTF.gameObject.SetActive (false);
		payType = LuckyData.self.costLuckyDatas[luckGetIndex].payType;
		costNum = LuckyData.self.costLuckyDatas [luckGetIndex].costNums;
		btnAgain.setShowBtn (payType, costNum);
		particle_reward.gameObject.SetActive (false);
		// Cost label text: the amount followed by the currency name from Constant.
		againCostWord.text = costNum + Constant.self.getObjStr(payType);
		updateLuckyLimitNum ();
	}

	private void updateLuckyLimitNum(){
		if (InitSet.self.LimitLuckNum > 0) {
			if (luckGetIndex == 0) {
				if(PanelLucky.CheckNomalLuckLimitNum()){
					limitNum.text = "今日普通寻宝次数已达上限";
				} else {
					limitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - PanelLucky.curNomalLuckLimitNum) + "次";
				}
			} else {
				if(PanelLucky.CheckSpeicalLuckLimitNum()){
					limitNum.text = "今日神秘夺宝次数已达上限";
				} else {
					limitNum.text = "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - PanelLucky.curSpeicalLuckLimitNum) + "次";
				}
			}
			limitNum.gameObject.SetActive (true);
		} else {
			limitNum.gameObject.SetActive (false);
		}
	}
	
	public void exitPanel(){
		this.gameObject.SetActive (false);
	}
	
	private void OnButtonClick(GameObject go){
		// Ignores presses during the reward animation, so a second draw cannot start mid-reveal.
		if (canClick == false) {
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject) {
			BtnBack ();
		} else if (go == btnFindAgain.gameObject) {
			BtnAgain ();
		}
	}
	
	public void BtnBack()
	{
		exitPanel();
	}
	
	public void BtnAgain(){
		if (luckGetIndex == 0 && PanelLucky.CheckNomalLuckLimitNum()) {
			UiMgr.self.panelShowTips.ShowWordTips ("今日普通寻宝次数已达上限");
			return;
		} else if (luckGetIndex == 1 && PanelLucky.CheckSpeicalLuckLimitNum()) {
			UiMgr.self.panelShowTips.ShowWordTips ("今日神秘夺宝次数已达上限");
			return;
		}
		// Same spend-then-count order as PanelLucky.BtnFind, but uses the cost cached in openPanel
		// and also refreshes the menu panel's labels.
		if (LItemManager.Instance.UseItem (ItemID.GetPayTypeItemId(payType), costNum, LogData.Get (LPayReason.Luck, 42 + luckGetIndex, 1, -1))) {
			PanelLucky.AddLuckLimitNum (luckGetIndex);
			updateLuckyLimitNum ();
			PanelLucky.self.updateLimitNum ();
			getTreasureReward (luckGetNums);
		} else {
			int shopItemID = LuckyData.self.costLuckyDatas [luckGetIndex].payType == PayTypeEnum.Diamond ? 53 : 51;
			if((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser){
				PanelGiftNoNormal.OpenPanel (shopItemID, RoleType.T_Tank, 0, delegate {}); 
			}else{
				PanelRMBTips.OpenPanel (shopItemID,42 + luckGetIndex,null,false); 
			}
		}
	}

	public void getTreasureReward(int getNum){
		if (particle_reward.gameObject.activeSelf == false) {
			particle_reward.gameObject.SetActive (true);
		}
		canClick = false;
		luckGetNums = getNum;
		hideRewardItems ();
		// A count of 1 draws once from the normal list; any other count fills that many slots, so
		// getNum must not exceed rewardItems.Length.
		if (getNum == 1) {//nomal
			int rwIndex = getNomalReward ();
			rewardItemImg [0].sprite = Constant.getItemImg ((int)LuckyData.self.nomalRewardDatas [rwIndex].getItemId);
			rewardItemNum [0].text = "X" + LuckyData.self.nomalRewardDatas [rwIndex].rewardNums.ToString ();
			rewardItems [0].gameObject.SetActive (true);
			LItemManager.Instance.AddItem ((int)LuckyData.self.nomalRewardDatas [rwIndex].getItemId, LuckyData.self.nomalRewardDatas [rwIndex].rewardNums);
			StartCoroutine (showRewardItems (rewardItems [0], 0, 0));
		} else {
			// Picks the slot that gets a fixed reward; integer Random.Range excludes its upper
			// bound, giving 0 to Length-2.
			int fixIndex = UnityEngine.Random.Range (0, rewardItems.Length - 1);
			float showDelay = 0;
			for (int i = 0; i < getNum; i++) {
				if (i == fixIndex) {
					// Range(1,100) yields 1 to 99: 51 to 99 picks fixed entry 0 and 1 to 50 picks
					// entry 1, so fixRewardDatas needs two entries.
					int isCash = Random.Range (1, 100) > 50 ? 0 : 1;
					rewardItemImg [i].sprite = Constant.getItemImg ((int)LuckyData.self.fixRewardDatas [isCash].getItemId);
					rewardItemNum [i].text = "X" + LuckyData.self.fixRewardDatas [isCash].rewardNums.ToString ();
					rewardItems [i].gameObject.SetActive (true);
					LItemManager.Instance.AddItem ((int)LuckyData.self.fixRewardDatas [isCash].getItemId, LuckyData.self.fixRewardDatas [isCash].rewardNums);
				} else {
					int rwIndex = getSpecialReward ();
					rewardItemImg [i].sprite = Constant.getItemImg ((int)LuckyData.self.specialRewardDatas [rwIndex].getItemId);
					rewardItemNum [i].text = "X" + LuckyData.self.specialRewardDatas [rwIndex].rewardNums.ToString ();
					rewardItems [i].gameObject.SetActive (true);
					LItemManager.Instance.AddItem ((int)LuckyData.self.specialRewardDatas [rwIndex].getItemId, LuckyData.self.specialRewardDatas [rwIndex].rewardNums);
				}
				StartCoroutine (showRewardItems (rewardItems [i], i, showDelay));
				// Each slot starts 0.3 s after the previous one; with 5 slots the last waits 1.2
				// s.
				showDelay += 0.3f;
			}
		}
		// Hides the plane or tank selection buttons when those panels are open.
		if (PanelSelectPlane.bePanelActive()) {
			PanelSelectPlane.self.planeBtnContrl.showBtn(false);
		}
		if (PanelSelectTank.self.gameObject.activeSelf) {
			PanelSelectTank.self.tanksBtnContrl.showBtn(false);
		}
	}

	private IEnumerator showRewardItems(Transform item, int index, float delay){
		item.gameObject.SetActive (true);
		item.Find ("huode").gameObject.SetActive (false);
		// Starts nearly invisible, with the "huode" child hidden until its delay passes.
		item.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		yield return new WaitForSeconds (delay);
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Luckey_Get);
		item.Find ("huode").gameObject.SetActive (true);
		// Chained tweens overshoot to 1.2, dip to 0.9, rise to 1.05 and settle at 1, taking 0.4 s
		// in total.
		item.DOScale (1.2f, 0.2f).OnComplete(delegate() {
			item.DOScale (0.9f, 0.1f).OnComplete(delegate() {
				item.DOScale (1.05f, 0.05f).OnComplete(delegate() {
					item.DOScale (1, 0.05f).OnComplete(delegate() {
						// Only the last slot, which starts latest, unlocks clicks and shows the
						// buttons.
						if(index == luckGetNums - 1){
							canClick = true;
							showPanelButton ();
						}
					});
				});
			});
		});
	}

	private void showPanelButton(){
		if (btnBackTF.gameObject.activeSelf == false) {
			btnBackTF.gameObject.SetActive (true);
		}
		// The again button appears 0.2 s after the back button.
		StartCoroutine (showAgain());
	}

	private IEnumerator showAgain(){
		yield return new WaitForSeconds(0.2f);
		if (btnAgainTF.gameObject.activeSelf == false) {
			btnAgainTF.gameObject.SetActive (true);
		}
	}

	public int getNomalReward(){
		// The first normal draw on a device returns entry 0 and sets a PlayerPrefs flag; later
		// draws are weighted rolls from 1 up to the sum minus one.
		beGetNomalRewardData = PlayerPrefs.GetString ("beGetNomalRewardData", "0") == "1" ? true : false;

		if (!beGetNomalRewardData) {
			beGetNomalRewardData = true;
			PlayerPrefs.SetString ("beGetNomalRewardData", beGetNomalRewardData?"1":"0");
			return 0;
		} else {
			int ran = UnityEngine.Random.Range (1, getPercentDataSum (LuckyData.self.nomalRewardDatas));
			return getRewardIndex (LuckyData.self.nomalRewardDatas, ran);
		}
	}

	public int getSpecialReward(){
		// Weighted roll from 0 up to the sum minus one, mapped to an index by getRewardIndex.
		int ran = UnityEngine.Random.Range (0, getPercentDataSum (LuckyData.self.specialRewardDatas));
		return getRewardIndex (LuckyData.self.specialRewardDatas, ran);
	}

	private int getPercentDataSum(List<RewardDatas> rewardDatas){
		int sum = 0;
		for (int i = 0; i < rewardDatas.Count; i++) {
			sum = sum + rewardDatas [i].percent;
		}
		return sum;
	}

	/// <summary>
	/// Walks the running total of percent and returns the first index whose total exceeds the roll.
	/// Example: percents 50, 30, 20 and roll 60 give totals 50 then 80, so index 1. A roll not
	/// below the full sum returns 0.
	/// </summary>
	private int getRewardIndex(List<RewardDatas> rewardDatas, int percent){
		int getIndex = 0;
		int getNum = 0;
		for (int i = 0; i < rewardDatas.Count; i++) {
			getNum += rewardDatas [i].percent;
			if (percent < getNum) {
				return i;
			}
		}
		return getIndex;
	}

	private void hideRewardItems(){
		for(int i = 0; i < rewardItems.Length;i++){
			rewardItems [i].gameObject.SetActive (false);
		}
	}
}
