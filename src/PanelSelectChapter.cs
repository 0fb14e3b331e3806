/*
 * Controls the chapter-selection panel, a singleton kept across scene loads under the UI canvas.
 * OpenPanel resolves self from UiMgr on first use. openPanel activates the panel, starts the
 * first-chapter guide or the tower guide when due, and otherwise may show a push gift. While the
 * panel is enabled, its BtnBack is the newest UiMgr back action. The Btn methods close this panel
 * or open another one, and ChapterItem reads chapterImgType through self to choose chapter
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using AttributeTool;

public class PanelSelectChapter : MonoBehaviour
{
	public const string panelName = "PanelSelectChapter";

	public static PanelSelectChapter self;

	public Transform btnStartTF;

	[CNName ("章节选择控制逻辑")]
	public ChaptersMap chapterMap;

	public Transform btnYSQTF;
	public Transform btnEndLess;


	/// <summary>
	/// Each entry's chapterImg is indexed by ChapterItem's lock type: 0 for locked, 1 for the next
	/// playable chapter, 2 for passed chapters.
	/// </summary>
	public ChapterBtnType[] chapterImgType;//显示类型的图片
	[System.Serializable]
	public class ChapterBtnType
	{
		public ChapterTargetType targetType;
		public Sprite[] chapterImg;
	}



	/// <summary>
	/// 判断界面是否开启
	/// </summary>
	/// <returns><c>true</c>, if panel active was beed, <c>false</c> otherwise.</returns>
	public static bool bePanelActive ()
	{
		if (self == null || !self.gameObject.activeSelf) {
			return false;
		} else {
			return true;
		}
	}

	public static void OpenPanel (bool isCJXD = false)
	{
		if (self == null) {
			Transform panel = UiMgr.self.GetPanel (panelName);
			if (panel) {
				self = panel.GetComponent<PanelSelectChapter> ();
			}
		}
		self.openPanel (isCJXD);


	}


	void Awake ()
	{		
		DontDestroyOnLoad (this.gameObject);
		transform.SetParent (UiMgr.self.uiCanvas.transform, false);

		btnEndLess.gameObject.SetActive (false);
	}


	void OnEnable ()
	{	
		
		UiDepth.self.SetPanelDepthOrder (this.gameObject);	
		UiMgr.self.PanelAction.Add (
			() => {
				BtnBack ();
			}
		);
	}

	void OnDisable ()
	{
		
		UiDepth.self.RemovePanelDepthOrder ();
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
		}
	}


	public void openPanel (bool isCJXD)
	{
		gameObject.SetActive (true);

		#region 引导   
		// GetPassChapterI() + 1 equal to 0 means no chapter has been passed yet, so the finger
		// guide points at the start button.
		if ((GameDataSave.GetPassChapterI () + 1) == 0) {
			PanelTeach.self.SetFreeTeach (btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
		}
		#endregion

		#region 引导放 - 云霄塔
		// The tower button appears only when BtnYSQ allows it and its guide is finished. If it is
		// allowed but the guide is unfinished, the button stays hidden and the guide panel is
		// opened for it.
		if (btnYSQTF.GetComponent<BtnYSQ> ().beShowYSQBtn) {
			if (TeachMgr.self.CheckTeachOver (TeachEnum.Teach_YSQ)) {//证明已过完云霄塔引导
				btnYSQTF.gameObject.SetActive (true);
			} else {
				btnYSQTF.gameObject.SetActive (false);
				PanelTeach.OpenPanel (TeachEnum.Teach_YSQ, btnYSQTF, (GameDataSave.GetPassChapterI () + 1));
			}
		} else {
			btnYSQTF.gameObject.SetActive (false);
		}
		#endregion

		// The push gift is skipped while any guide panel is active or when isCJXD is set.
		if (!PanelTeach.bePanelActive () && !isCJXD) {
			ShowPushGift ();
		}
	}

	public void exitPanel ()
	{
		gameObject.SetActive (false);
	}

	public void BtnBack ()
	{		
		Logment.GetInstance.SendPageLog (false, "返回按钮", "熊二飞机选择界面");
		exitPanel ();
		PanelSelectPlane.OpenPanel (false, false, false, false);
	}

	public void BtnStart ()
	{
		PanelTeach.self.SetFreeTeach (null, Vector3.zero, false, TeachFingerDic.F_RightDown);
		// Start always targets the chapter after the last passed one, saves that choice, and then
		// turns endless mode off.
		Data.self.selectChapterI = GameDataSave.GetPassChapterI () + 1;
		Data.self.SetSaveData ();
		PanelLevelGoal.OpenPanel (Data.self.selectChapterI);
		Data.self.endlessMode = false;

	}

	public void BtnSelectTank ()
	{
		exitPanel ();
		PanelSelectTank.OpenPanel (true, false, false, false);
	}

	public void BtnSelectPlane ()
	{
		exitPanel ();
		PanelSelectPlane.OpenPanel (true, false, false, false);
	}


	public void BtnFindTreasure ()
	{
		Logment.GetInstance.SendPageLog (false, "寻宝", "寻宝界面");
		PanelLucky.OpenPanel ();
	}

	public void BtnVip ()
	{
		Logment.GetInstance.SendPageLog (false, "VIP", "双vip界面");
		PanelVip.OpenPanel (false);
	}

	public void BtnYSQ ()
	{
		PanelTeach.self.SetEndTeach (TeachEnum.Teach_YSQ);

		PanelGiftYSQ.OpenPanel (null);
	}

	public void BtnEndLessGoal ()
	{
		// Ends the endless guide when the teach panel is showing it.
		if (PanelTeach.bePanelActive () && PanelTeach.self.teachEnum == TeachEnum.Teach_EndLess) {
			PanelTeach.self.SetEndTeach (TeachEnum.Teach_EndLess);
		}
		PanelLevelGoalEndLess.OpenPanel ();
	}



	#region 推送礼包

	void ShowPushGift ()
	{
		ShowGiftBox.self.beShowGiftBox (GiftBoxPathEnum.Path_SelectChapter);
	}

	#endregion


}
