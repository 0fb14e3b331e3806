/*
 * Runs one animation-point effect: it hides effectObj, or spawns a pooled copy at effectPos plus
 * disPos, or shows it, and then plays the effect sound.
 */
using UnityEngine;
using KV;
using System;

[Serializable]
public class AnimaPointEffect
{
	public float aniTime;
	public bool beCreatObj;
	public bool beDisappearObj;

	
	public GameObject effectObj;
	public AudioClip effectAudioClip;


	[VisibilityWithBoolAttribute("beCreatObj",true)]
	public Transform effectPos;
	[VisibilityWithBoolAttribute("beCreatObj",true)]
	public Vector3  disPos;
	
	public void SetAnimaPoint()
	{
		// beDisappearObj wins over beCreatObj when both are set.
		if(beDisappearObj)
		{
			effectObj.SetActive(false);
		}else if(beCreatObj)
		{
			Data.self.objectPool.SetSpawn(effectObj,effectPos.position+disPos,Quaternion.identity,null,true);
		}else
		{
			effectObj.SetActive(true);
		}

		SoundEffectMgr.self.SetPlayEffectAC(effectAudioClip);
	}
}
