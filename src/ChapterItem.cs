/*
 * Represents one chapter button on the chapter map. It picks its sprite from the chapter's target
 * type and lock state, shows up to three stars from Data.self.chapterStars, and on click opens the
 * level-goal panel if the chapter is reachable. ChaptersMap assigns each item its index once
 * through setChapterI and calls showChapter whenever the map is shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChapterItem : MonoBehaviour
{
	public Button btn;
	public Transform[] starsTF;
	public SpriteNumber chapterNum;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}


	public void setChapterI (int chapterI)
	{
		btn.onClick.AddListener (() => BtnChapterInto (chapterI));
	}


	public void showChapter (int chapterI, ChapterTargetType type, int lockType)
	{
		btn.GetComponent<Image> ().sprite = getChapterImgType (type, lockType);
		hideStars ();
		chapterNum.setNumber (chapterI + 1);
		//获得星星
		if (Data.self.chapterStars [chapterI] >= 1) {
			// Stars light in the order middle, left, right: 1 star shows starsTF[1], 2 stars add
			// starsTF[0], and 3 stars add starsTF[2].
			starsTF [1].gameObject.SetActive (true);
		}

		if (Data.self.chapterStars [chapterI] >= 2) {
			starsTF [0].gameObject.SetActive (true);
		}
		if (Data.self.chapterStars [chapterI] >= 3) {
			starsTF [2].gameObject.SetActive (true);
		}
	}

	void hideStars ()
	{
		for (int i = 0; i < starsTF.Length; i++) {
			starsTF [i].gameObject.SetActive (false);
		}
	}

	Sprite getChapterImgType (ChapterTargetType type, int lockType)
	{
		for (int i = 0; i < PanelSelectChapter.self.chapterImgType.Length; i++) {
			if (type == PanelSelectChapter.self.chapterImgType [i].targetType) {
				return PanelSelectChapter.self.chapterImgType [i].chapterImg [lockType];
			}
		}
		// When no entry matches the type, the first entry's first sprite is used whatever the lock
		// type.
		return PanelSelectChapter.self.chapterImgType [0].chapterImg [0];
	}



	/// <summary>
	/// 进入目标选择界面
	/// </summary>	
	void BtnChapterInto (int index)
	{
		// A chapter is reachable when its index is at most one past the last passed chapter; for
		// example, a last passed chapter of 4 lets chapters 0 to 5 open. An index beyond
		// chaptersCtrl is stored as chapter 0.
		if (GameDataSave.GetPassChapterI () + 1 >= index || InitSet.self.passAllChapter) {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);	
			Data.self.selectChapterI = (index < ChapterMgr.self.chaptersCtrl.Length) ? index : 0;
			Data.self.SetSaveData ();
			PanelLevelGoal.OpenPanel (Data.self.selectChapterI);
		}
	}
	
}
