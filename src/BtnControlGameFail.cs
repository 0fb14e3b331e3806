/*
 * Wires the game-fail panel's five buttons to one handler that plays the button sound and forwards
 * each press to PanelGameFail or its settleBtnContrl. The handler matches the sender GameObject
 * against each button field.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlGameFail : MonoBehaviour {
	public PanelGameFail panelGameFail;

	public Button btnUnLock;
	public Button btnUpLV;
	public Button btnRepair;
	public Button btnNext;
	public Button btnVip;
	
	void Start() 
	{
		EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUpLV.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnNext.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnVip.gameObject).onClick = OnButtonClick;
	}
	
	void OnButtonClick(GameObject go)
	{
		// This handler makes no canClick check, so every click plays the sound before it is
		// dispatched.
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		// Pressing btnNext calls panelGameFail.BtnBack.
		if (go == btnNext.gameObject)
			panelGameFail.BtnBack();
		else if(go == btnUnLock.gameObject)
			panelGameFail.settleBtnContrl.BtnUnLock ();
		else if(go == btnUpLV.gameObject)
			panelGameFail.settleBtnContrl.BtnUpdateLv();
		else if(go == btnRepair.gameObject)
			panelGameFail.settleBtnContrl.BtnRepair();
		else if(go == btnVip.gameObject)
			panelGameFail.BtnVip();
	}
}
