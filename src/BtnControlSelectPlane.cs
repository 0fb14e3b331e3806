/*
 * Forwards clicks from the plane-selection screen's ten buttons to PanelSelectPlane or its
 * planeBtnContrl. Start attaches one shared handler to each button through EventTriggerListener.
 * OnEnable shows or hides the treasure button from InitSet.self.BeDisappearLottery each time the
 * screen appears. Every click is ignored while the panel's canClick is false; otherwise the start
 * button plays the click sound and the rest play the back sound, and each is then dispatched by
 * game-object identity.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectPlane : MonoBehaviour
{
	public PanelSelectPlane panelSelectPlane;

	public Button btnBack;
	public Button btnStart;
	public Button btnLeft;
	public Button btnRight;

	public Button btnFindTreasure;

	public Button btnVip;

	public Button btnUnLock;
	public Button btnRepair;
	public Button btnUpgrade;
	public Button btnMaxLevel;

	// Use this for initialization
	void Start()
	{
		EventTriggerListener.Get (btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnFindTreasure.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnUpgrade.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnVip.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnMaxLevel.gameObject).onClick = OnButtonClick;
	}

	void OnEnable ()
	{
		// The button is hidden when the lottery flag is set and shown otherwise. The Unity null
		// check means a missing button reference skips both branches.
		if (btnFindTreasure && InitSet.self.BeDisappearLottery) {
			btnFindTreasure.gameObject.SetActive (false);
		} else if (btnFindTreasure) {
			btnFindTreasure.gameObject.SetActive (true);
		}
	}

	void OnButtonClick (GameObject go)
	{
		// The panel clears canClick while its own animations run, so taps in that window are
		// discarded before any sound plays.
		if (!panelSelectPlane.canClick) {
			return;
		}
		if (go == btnStart.gameObject) {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Click);	
			panelSelectPlane.BtnStart (true);
		} else {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);	
			if (go == btnBack.gameObject) {
				panelSelectPlane.BtnBack ();
			} else if (go == btnLeft.gameObject) {
				panelSelectPlane.BtnLeft ();
			} else if (go == btnRight.gameObject) {
				panelSelectPlane.BtnRight ();
			} else if (go == btnFindTreasure.gameObject) {
				panelSelectPlane.BtnFindTreasure ();
			} else if (go == btnUnLock.gameObject) {
				panelSelectPlane.planeBtnContrl.BtnUnLock ();
			} else if (go == btnRepair.gameObject) {
				panelSelectPlane.planeBtnContrl.BtnRepair ();
			} else if (go == btnUpgrade.gameObject) {
				panelSelectPlane.planeBtnContrl.BtnLoadProperty ();
			} else if (go == btnVip.gameObject) {
				panelSelectPlane.BtnVip ();
			} else if ((go = btnMaxLevel.gameObject)) {
				panelSelectPlane.planeBtnContrl.BtnMaxLevel ();
			}
		}
	}

}
