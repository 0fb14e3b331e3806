/*
 * Routes the five buttons of the endless-mode settle panel to one click handler. The handler
 * forwards each press to the linked PanelEndLessSettle or to its settleBtnContrl. Start registers
 * the handler through EventTriggerListener, so every button field must be assigned before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlEndLessSettle : MonoBehaviour {
	public PanelEndLessSettle panelEndLessSettle;
	public Button btnUnLock;
	public Button btnUpLV;
	public Button btnRepair;
	public Button btnNext;
	public Button btnBack;
	
	void Start() 
	{
		EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUpLV.gameObject).onClick   = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnNext.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
	}

	void OnButtonClick(GameObject go)
	{
		// While the panel's canClick flag is false, clicks are dropped and no sound plays.
		if(!panelEndLessSettle.canClick)
			return;
			
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		// The sender is matched by GameObject against each button field, and only the first match
		// is handled.
		if (go == btnNext.gameObject)
			panelEndLessSettle.BtnNext();
		else if(go == btnBack.gameObject)
			panelEndLessSettle.BtnBack();
		else if(go == btnUnLock.gameObject)
			panelEndLessSettle.settleBtnContrl.BtnUnLock ();
		else if(go == btnUpLV.gameObject)
			panelEndLessSettle.settleBtnContrl.BtnUpdateLv ();
		else if(go == btnRepair.gameObject)
			panelEndLessSettle.settleBtnContrl.BtnRepair();
	}
}
