/*
 * Wires the game-success panel's four buttons to one handler that forwards each press to
 * PanelGameSuccess or its settleBtnContrl. Start assigns the handler, so every button field must
 * be set by then.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlGameSuccess : MonoBehaviour {
	public PanelGameSuccess panelGameSuccess;

	public Button btnUnLock;
	public Button btnUpLV;
	public Button btnRepair;
	public Button btnNext;
	
	void Start() 
	{
		EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUpLV.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnNext.gameObject).onClick = OnButtonClick;
	}
	
	void OnButtonClick(GameObject go)
	{
		// While panelGameSuccess.canClick is false, clicks are ignored and no sound plays.
		if(!panelGameSuccess.canClick)
			return;
			
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnNext.gameObject)
			panelGameSuccess.BtnNext();
		else if(go == btnUnLock.gameObject)
			panelGameSuccess.settleBtnContrl.BtnUnLock ();
		else if(go == btnUpLV.gameObject)
			panelGameSuccess.settleBtnContrl.BtnUpdateLv();
		else if(go == btnRepair.gameObject)
			panelGameSuccess.settleBtnContrl.BtnRepair();
	}
}
