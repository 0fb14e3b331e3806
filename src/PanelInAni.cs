/*
 * Calls the stored action once the intro animator's first-layer state has reached normalizedTime
 * 1. The action is not cleared afterwards.
 */
using UnityEngine;
using System;

public class PanelInAni : MonoBehaviour {
	public Animator inAni;
	AnimatorStateInfo ani_stateinfo;
	Action aniOverAction;
	// Update is called once per frame
	void Update () {
		UpdateAni();
	}

	public void SetInAni(Action action){
		aniOverAction = action;
	}
	
	void UpdateAni(){
		ani_stateinfo =  inAni.GetCurrentAnimatorStateInfo(0);
		if (ani_stateinfo.normalizedTime >= 1.0f && aniOverAction != null){
			aniOverAction();
		}
	}
}
