/*
 * Routes clicks from the plane-upgrade screen's six buttons to PanelPlaneUpdate or its
 * planeBtnContrl. Start registers one shared handler on each button through EventTriggerListener,
 * and the handler tells the buttons apart by comparing the clicked game object with each button's
 * game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlPlaneUpdate : MonoBehaviour
{
	public PanelPlaneUpdate panelPlaneUpdate;
	public Button btnBack;
	public Button btnLeft;
	public Button btnRight;
	public Button btnUnLock;
	public Button btnUpLv;
	public Button btnMaxLevel;


	// Use this for initialization
	void Start()
	{
		EventTriggerListener.Get (btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnUpLv.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnMaxLevel.gameObject).onClick = OnButtonClick;
	}


	void OnButtonClick (GameObject go)
	{
		// Clicks are dropped while the panel's canClick is false. The panel clears it during its
		// opening and role-switch animations, so a tap in that window does nothing and plays no
		// sound.
		if(!panelPlaneUpdate.canClick){
			return;
		}

		if (go == btnBack.gameObject) {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);	
			panelPlaneUpdate.BtnBack ();
		} else {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);	
			if (go == btnLeft.gameObject) {
				panelPlaneUpdate.BtnLeft ();
			} else if (go == btnRight.gameObject) {
				panelPlaneUpdate.BtnRight ();
			} else if (go == btnUnLock.gameObject) {
				panelPlaneUpdate.planeBtnContrl.BtnUnLock ();
			} else if (go == btnUpLv.gameObject) {
				panelPlaneUpdate.planeBtnContrl.BtnUpdateLV ();
			} else if (go == btnMaxLevel.gameObject) {
				panelPlaneUpdate.planeBtnContrl.BtnMaxLevel ();
			}
		}
	}

}
