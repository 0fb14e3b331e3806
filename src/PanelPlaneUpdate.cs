/*
 * Drives the plane-upgrade panel, a singleton shown over the plane carport. OpenPanel resolves
 * self from UiMgr on first use and activates the object. OnEnable registers BtnBack as the newest
 * back action, shows details for Data.self.curFollowCI and plays a staged intro; OnDisable removes
 * that action. canClick gates input: it is false during the intro and during the role-switch
 * animation. BtnLeft and BtnRight start that animation after cycling curFollowCI and saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PanelPlaneUpdate : MonoBehaviour
{
	
	public const string panelName = "PanelPlaneUpdate";

	public static PanelPlaneUpdate self;


	public RectTransform thisTF;
	public PropertyDetials propertyDetials;
	public SelectPoint selectPoints;
	public PlaneBtnContrl planeBtnContrl;
	public SlideEventTrigger slideEventTrigger;

	public Transform btnBackTF;
	/// <summary>
	/// 是否可以操作
	/// </summary>
	[NonSerialized]
	public bool canClick;
	bool showSelectChapter;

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

	public static void OpenPanel (bool showSelectChapter)
	{
		if( self == null){
			Transform panel = UiMgr.self.GetPanel(panelName);
			if(panel){
				self = panel.GetComponent<PanelPlaneUpdate>();
			}
		}

		self.openPanel (showSelectChapter);

	}

	void Awake ()
	{		
		slideEventTrigger.setMoveAction (BtnLeft, BtnRight, BtnClickRole);
	}

	void OnEnable ()
	{		
		UiDepth.self.SetPanelDepthOrder (this.gameObject);
		// OnEnable appends to UiMgr.self.PanelAction and OnDisable removes the last entry, so
		// panels must close in reverse order of opening for the entries to stay paired.
		UiMgr.self.PanelAction.Add (() => {
			BtnBack();
		});

		showDetials (false);

		initPanelAni ();
	}

	void OnDisable ()
	{
		UiDepth.self.RemovePanelDepthOrder ();
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
		}
		UiMgr.self.panelShowTips.HideAll ();
	}


	void openPanel (bool showSelectChapter)
	{
		this.showSelectChapter = showSelectChapter;
		gameObject.SetActive (true);

	}


	void initPanel ()
	{
		propertyDetials.gameObject.SetActive (false);
		planeBtnContrl.gameObject.SetActive (false);
		btnBackTF.gameObject.SetActive (false);
		
	}

	void initPanelAni ()
	{
		canClick = false;
		initPanel ();
		StartCoroutine (showInitPanelAni ());
	}

	/// <summary>
	/// Reveals the details, then the button group after 0.3 s, then the back button after another
	/// 0.2 s; input reopens only once all three are visible.
	/// </summary>
	IEnumerator showInitPanelAni ()
	{
		WDebug.WLog ("展示飞机界面动画_1",canClick);
		propertyDetials.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		planeBtnContrl.gameObject.SetActive (true);
		planeBtnContrl.showInitAni ();
		yield return new WaitForSeconds (0.2f);
		btnBackTF.gameObject.SetActive (true);
		canClick = true;
		WDebug.WLog ("展示飞机界面动画_2",canClick);
	}


	public void BtnBack ()
	{
		Logment.GetInstance.SendPageLog (false, "返回按钮", "熊二飞机选择界面");
		gameObject.SetActive (false);
		// Returns to plane selection, passing along the showSelectChapter flag stored when this
		// panel was opened.
		PanelSelectPlane.OpenPanel (showSelectChapter, true, false, false);
		PanelCarport.self.setCameraMoveChange (CameraMoveType.飞机界面, null);
	}

	public void BtnUpdate ()
	{
		
	}

	public void BtnLeft ()
	{
		if(!canClick){
			return;
		}
		Data.self.curFollowCI--;
		// The index wraps: stepping left from 0 goes to Data.MaxFollowC - 1.
		if (Data.self.curFollowCI < 0) {
			Data.self.curFollowCI = Data.MaxFollowC - 1;
		}
		changeRoleShow (false);

	}

	public void BtnRight ()
	{
		if(!canClick){
			return;
		}
		Data.self.curFollowCI++;
		if (Data.self.curFollowCI >= Data.MaxFollowC) {
			Data.self.curFollowCI = 0;
		}
		changeRoleShow (true);

	}

	public void BtnClickRole ()
	{
		if(!canClick){
			return;
		}		
		PanelCarport.self.planeCarport.ShowSpecialAni ();
	}


	public void showDetials (bool change)
	{				
		if (change) {
			PanelCarport.self.planeCarport.ShowChangeRoles (Data.self.curFollowCI);
		}

		planeBtnContrl.showBtn (true);

		selectPoints.setPointIndex (Data.self.curFollowCI);

		propertyDetials.showDetials (RoleType.T_Plane, Data.self.curFollowCI);

	}


	void changeRoleShow (bool right)
	{
		canClick = false;

		// The new selection is saved before the slide animation begins.
		Data.self.SetSaveData ();
		GameDataSave.SaveRoleProperty ();
		StartCoroutine (roleShowMoveAni (right));
	}

	IEnumerator roleShowMoveAni (bool right)
	{
		WDebug.WLog ("角色展示移动动画_1",canClick);
		if (right) {
			PanelCarport.self.planeCarport.moveLeftOutRoles ();
		} else {
			PanelCarport.self.planeCarport.moveRightOutRoles ();
		}
		// The outgoing roles get 0.3 s before the details switch to the new plane, and the
		// incoming slide gets 0.4 s before clicks resume.
		yield return new WaitForSeconds (0.3f);
		showDetials(true );
		if (right) {
			PanelCarport.self.planeCarport.moveRightInRoles ();
		} else {
			PanelCarport.self.planeCarport.moveLeftInRoles ();
		}
		yield return new WaitForSeconds (0.4f);
		canClick = true;
		WDebug.WLog ("角色展示移动动画_2",canClick);
	}

}
