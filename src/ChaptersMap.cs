/*
 * Builds and scrolls the horizontal chapter map. Awake flattens the areas and their chapter items
 * into chapterItem with sequential indices. OnEnable jumps the map to the page holding the next
 * playable chapter and refreshes every item. The arrow buttons tween the map one viewport width
 * per click, and adjustChaptersMap runs after each jump or tween to clamp the position, toggle the
 * arrows, rotate the background and place the marker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChaptersMap : MonoBehaviour
{

	public Transform chaptersMap;//场景剪切 - viewPort
	public RectTransform viewPort;

	public Transform chapters;
	public RectTransform chaptersTF;
	public Transform selectPointTF;
	public Button btnLeft;
	public Button btnRight;

	public ChapterItem[] chapterItem;//选择章节按钮

	Vector3 initChaptersMapPos;
	Vector2 viewSize;

	/// <summary>
	/// Despite its name, this flag is set while a scroll tween is running; further arrow clicks are
	/// ignored until the tween completes.
	/// </summary>
	bool canChaptersMapMove;


	void Awake ()
	{
		InitChapters ();
	}

	/// <summary>
	/// 初始化章节地图
	/// </summary>
	public void InitChapters ()
	{
		// The total number of chapter items under all areas must not exceed Data.ChapterMaxNum.
		// Items are numbered area by area in child order.
		chapterItem = new ChapterItem[Data.ChapterMaxNum];		
		initChaptersMapPos = new Vector3 (chaptersTF.anchoredPosition3D.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);	
		int chapterI = 0;
		Transform areas = chapters.transform;
		for (int a = 0; a < areas.childCount; a++) {

			Transform areaTF = areas.GetChild (a);
			for (int c = 0; c < areaTF.childCount; c++) {
				chapterItem [chapterI] = areaTF.GetChild (c).GetComponent<ChapterItem> ();
				chapterItem [chapterI].setChapterI (chapterI);
				chapterI++;
			}
		}
		viewSize = new Vector2 (viewPort.rect.width, viewPort.rect.height);
	}

	void OnEnable ()
	{

		showChapterMapInit ();

		showChapterItems ();

		if (UiMgr.self.mapBackGround) {
			UiMgr.self.mapBackGround.SetActive (true);
		}
	}

	void OnDisable ()
	{
		if (UiMgr.self.mapBackGround) {
			UiMgr.self.mapBackGround.SetActive (false);
		}
	}

	void showChapterMapInit ()
	{
		// Pages hold five chapters: with a last passed chapter of 6, (6+1)/5 = 1, so the map
		// starts one viewport width left of its initial position.
		int areaCs = ((GameDataSave.GetPassChapterI () + 1) / 5);		
		chaptersTF.anchoredPosition3D = new Vector3 (initChaptersMapPos.x - viewSize.x * areaCs, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		adjustChaptersMap ();
	}

	public void BtnLeft ()
	{
		chapersMapMoveTo (new Vector3 (viewSize.x, 0, 0));
	}

	public void BtnRight ()
	{
		chapersMapMoveTo (new Vector3 (-viewSize.x, 0, 0));
	}

	void chapersMapMoveTo (Vector3 vec)
	{
		if (canChaptersMapMove) {		//防止多次快速点击		
			return;
		}
		canChaptersMapMove = true;

		Vector3 pos = new Vector3 (chaptersTF.anchoredPosition3D.x + vec.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		// SetUpdate(true) lets the 0.3 s tween run even while Time.timeScale is zero.
		chaptersTF.DOAnchorPos3D (pos, 0.3f).SetEase (Ease.Linear).SetUpdate (true).OnComplete (() => {
			canChaptersMapMove = false;
			adjustChaptersMap ();
		});
	}


	/// <summary>
	/// 调整地图位置
	/// </summary>
	public void adjustChaptersMap ()
	{
		bool left = false;
		bool right = false;		
		// Both tests use a 20-unit margin. btnRight stays visible while more than 20 units of map
		// lie beyond the view's right edge, and btnLeft stays visible while the map sits more than
		// 20 units left of its start.
		if (chaptersTF.anchoredPosition3D.x <= initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width + 20) {
			left = false;
		} else {
			left = true;
		}
		if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20) {
			right = false;
		} else {
			right = true;
		}
		btnRight.gameObject.SetActive (left ? true : false);
		btnLeft.gameObject.SetActive (right ? true : false);

		//限位
		if (chaptersTF.anchoredPosition3D.x + chaptersTF.rect.width <= initChaptersMapPos.x + viewSize.x) {
			float x = initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width;
			chaptersTF.anchoredPosition3D = new Vector3 (x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		}
		if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20) {
			chaptersTF.anchoredPosition3D = new Vector3 (initChaptersMapPos.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		}
		//背景跟随移动
		float angle = (initChaptersMapPos.x - chaptersTF.anchoredPosition3D.x) / (chaptersTF.rect.width - viewSize.x) * 33;
		// The angle follows scroll progress from 0 to 33 degrees. With a 3000-wide map, a
		// 1000-wide view and the map 1000 left of its start, the angle is 1000 / 2000 × 33 = 16.5.
		if (UiMgr.self.mapBG) {
			UiMgr.self.mapBG.localEulerAngles = new Vector3 (0, 0, angle);
		}

		// This requires the next chapter's index to exist in chapterItem.
		selectPointTF.position = chapterItem [GameDataSave.GetPassChapterI () + 1].transform.position;
	}

	void showChapterItems ()
	{
		for (int i = 0; i < chapterItem.Length; i++) {	
			ChapterMgr.ChapterContrl chapterCTRL = ChapterMgr.self.chaptersCtrl [(i > ChapterMgr.self.chaptersCtrl.Length - 1) ? 0 : i];
			if (i < GameDataSave.GetPassChapterI () + 1) {
				chapterItem [i].showChapter (i, chapterCTRL.chapterType, 2);//显示所有之前关卡
			} else if (i == GameDataSave.GetPassChapterI () + 1) {
				chapterItem [i].showChapter (i, chapterCTRL.chapterType, 1);//显示可进入关卡
			} else {
				chapterItem [i].showChapter (i, chapterCTRL.chapterType, 0);//显示关卡上锁
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	

	
}
