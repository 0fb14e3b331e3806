/*
 * Displays a dialog string in a UI Text. Dialog_All shows it whole; Dialog_Word types it out
 * dialogIndex characters at a time, one step every intervalTime. SetDialogStr re-enables the
 * object, so OnEnable clears the text and the next Update starts the display. SetDialogOver jumps
 * to the full text and stops the typing by clearing showDialogAni.
 */
using UnityEngine;
using System.Collections;
using KV;
using UnityEngine.UI;

public class DoDialogAni : MonoBehaviour {
	public Text dialogTX;
	[System.NonSerialized]
	public bool showDialogAni;

	public DialogEnum dialogEnum;
	public bool ignoreTime;
	[VisibilityWithEnumAttribute("dialogEnum",true,(int)DialogEnum.Dialog_Word)]
	public float intervalTime;
	[VisibilityWithEnumAttribute("dialogEnum",true,(int)DialogEnum.Dialog_Word)]
	public int dialogIndex;

	private string dialogStr;
	private bool dialogani;
	private int showWordIndex;

	void OnEnable(){
		dialogTX.text = string.Empty;
		dialogani = false;
	}
	void Update () {
		if (!dialogani) {
			dialogani = true;
			ShowDialog();
		}
	}
	public void SetDialogStr (string str) {
		// Toggling the object off and on makes OnEnable run even when it was already active, which
		// restarts the display for the new string.
		gameObject.SetActive (false);
		dialogStr = str;
		gameObject.SetActive (true);
	}
	public void SetDialogOver () {
		dialogTX.text = dialogStr;
		showWordIndex = 0;
		showDialogAni = false;
	}
	void ShowDialog(){
		if (dialogEnum == DialogEnum.Dialog_All) {
			dialogTX.text = dialogStr;
			showDialogAni = false;
		} else {
			showWordIndex = 0;
			showDialogAni = true;
			StartCoroutine(ShowDialogWord());
		}
	}
	/// <summary>
	/// Each call waits once, then starts a fresh call for the next step. Example: a 10-character
	/// string with dialogIndex 3 shows 3 and 6 characters, then 9, and the step to 12 shows the
	/// full text. WaitForSeconds follows Time.timeScale.
	/// </summary>
	IEnumerator ShowDialogWord(){
		if(ignoreTime){
			yield return StartCoroutine(Data.self.GameDelayTime(intervalTime));
		}else{
			yield return new WaitForSeconds(intervalTime);
		}
		// After SetDialogOver clears the flag, the chain of calls stops here.
		if (!showDialogAni) {
			yield return null;
		} else {
			showWordIndex += dialogIndex;
			if (showWordIndex >= dialogStr.Length) {
				showDialogAni = false;
				dialogTX.text = dialogStr;
				yield break;
			}
			dialogTX.text = dialogStr.Substring(0,showWordIndex);
			StartCoroutine(ShowDialogWord());
		}
	}
	[System.Serializable]
	public enum DialogEnum {
		Dialog_All,
		Dialog_Word,
	}
}
