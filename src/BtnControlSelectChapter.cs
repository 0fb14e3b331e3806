/*
 * Dispatches clicks from the chapter-selection screen's nine buttons to PanelSelectChapter or its
 * ChaptersMap. Start binds one handler to every button through EventTriggerListener. OnEnable
 * re-evaluates the treasure button's visibility each time the screen is shown. The handler tells
 * the buttons apart by their game object: the start button plays the click sound, and every other
 * button plays the back sound before it is dispatched.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectChapter : MonoBehaviour
{

	public PanelSelectChapter panelSelectChapter;
	public Button btnStart;
	public Button btnBack;
	public Button btnTank;
	public Button btnPlane;
	public Button btnLeft;
	public Button btnRight;

	public Button btnFindTreasure;
	public Button btnVip;
	public Button btnEndless;

	// Use this for initialization
	void Start()
	{
		EventTriggerListener.Get (btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnTank.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnPlane.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnFindTreasure.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnVip.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnEndless.gameObject).onClick = OnButtonClick;
	}

	void OnEnable ()
	{
		// The Unity null check on btnFindTreasure guards both branches, so an unassigned button is
		// left untouched. Otherwise the button's visibility follows
		// InitSet.self.BeDisappearLottery on every enable.
		if (btnFindTreasure && InitSet.self.BeDisappearLottery) {
			btnFindTreasure.gameObject.SetActive (false);
		} else if (btnFindTreasure) {
			btnFindTreasure.gameObject.SetActive (true);
		}
	}


	void OnButtonClick (GameObject go)
	{
		// This handler has no canClick gate, unlike the plane screens, so clicks are acted on at
		// any time.
		if (go == btnStart.gameObject) {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Click);	
			panelSelectChapter.BtnStart ();
		} else {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);	
			if (go == btnBack.gameObject) {
				panelSelectChapter.BtnBack ();
			} else if (go == btnLeft.gameObject) {
				panelSelectChapter.chapterMap.BtnLeft ();
			} else if (go == btnRight.gameObject) {
				panelSelectChapter.chapterMap.BtnRight ();
			} else if (go == btnFindTreasure.gameObject) {
				panelSelectChapter.BtnFindTreasure ();
			} else if (go == btnTank.gameObject) {
				panelSelectChapter.BtnSelectTank ();
			} else if (go == btnPlane.gameObject) {
				panelSelectChapter.BtnSelectPlane ();
			} else if (go == btnVip.gameObject) {
				panelSelectChapter.BtnVip ();
			} else if (go == btnEndless.gameObject) {
				panelSelectChapter.BtnEndLessGoal ();
			}
		}
	}
	
}
