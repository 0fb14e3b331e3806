/*
 * Floating speech bubble tied to a SpecialEnemy. SetDialog picks the text texture and one of three
 * backgrounds, then Update projects the enemy's anchor from the main camera into the UI camera
 * every frame. The bubble hides itself when the enemy is missing, dead or inactive, or once the
 * animator's first layer has played through.
 */
using UnityEngine;
using UnityEngine.UI;
public class FlyDialog : MonoBehaviour {
	
	[System.Serializable]
	public enum FlyDialogType{
		KBW,
		KLK,
		LD,
		LRP,
		CYB,
		DDX
	}
	public RawImage dialogTX;
	public RawImage dialogBG;
	public Animator dialogAni;
	public Texture[] dialogTexts;
	public Texture[] dialogBacks;
	Transform myTF;
	RawImage dialogImg;
	void Awake()
	{
		myTF = transform;
	}
	void OnDisable()
	{
		// Drops the link so a reused bubble does not follow its old enemy before SetDialog is
		// called again.
		parentBiont = null;
	}
	SpecialEnemy parentBiont;
	public void SetDialog(FlyDialogType type,SpecialEnemy biont){
		
		// The enum ordinal indexes dialogTexts, so it needs one texture per type in declaration
		// order.
		dialogTX.texture = dialogTexts[(int)type];
		// KBW and KLK share background 0, LD and CYB share 1, and LRP and DDX use 2.
		if(type == FlyDialogType.KBW || type == FlyDialogType.KLK)
		{
			dialogBG.texture = dialogBacks[0];
		}
		else if(type == FlyDialogType.LD || type == FlyDialogType.CYB)
		{
			dialogBG.texture = dialogBacks[1];
		}
		else
		{
			dialogBG.texture = dialogBacks[2];
		}

		parentBiont = biont;
	}
	
	void Update()
	{
		if(parentBiont == null || parentBiont.isDead || !parentBiont.gameObject.activeSelf)
		{
			gameObject.SetActive(false);
			return;
		}
		
		// Anchors to DialogPosTF when it is assigned, otherwise to bodyCenterV3.
		Vector3 pos = Camera.main.WorldToScreenPoint(parentBiont.DialogPosTF == null?parentBiont.bodyCenterV3:parentBiont.DialogPosTF.position);
		
		pos = UiMgr.self.UICamera.ScreenToWorldPoint(pos);
		// The depth from the main-camera projection is replaced with a fixed z of 1.
		pos.z = 1;
		myTF.position = pos;
		
		if ( dialogAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f || parentBiont.isDead)
		{
			gameObject.SetActive(false);
		}
	}
}
