/*
 * Configures tutorial steps and tracks how many times each tutorial type has run. Counts live in a
 * static 20-slot array indexed by the enum value and mirrored to PlayerPrefs; GetTeachItemTimes
 * loads it and every setTeachTimes writes all slots back. CheckTeach picks the configured step to
 * show for a type and chapter, and CheckTeachOver reports whether a type is done. A count of -2
 * marks a type as finished regardless of its maximum.
 */
using System;
using UnityEngine;

/// <summary>
/// One tutorial step's configuration; a type may appear in several entries, and the lookups act on
/// the first that matches.
/// </summary>
[Serializable]
public class TeachControl
{
	[CNName("教学类型", false)]
	public TeachEnum teachEnum;
	[CNName("教学关卡", false)]
	public int teachChaperI;
	[CNName("教学次数", false)]
	public int teachMaxTime;
	[CNName("限制条件", false)]
	public TeachLimit teachLimit;
	[CNName("教学文字", false)]
	public string teachWord;
	public bool beTeachBtn;
	[CNName("是否显示手指", false)]
	public bool beTeachFinger;
	[CNName("是否暂停游戏", false)]
	public bool beStopTime;

	/// <summary>
	/// Runtime-only references, not saved with the configuration.
	/// </summary>
	[NonSerialized]
	public Transform teachBtn;
	[NonSerialized]
	public Transform teachBtnParent;


	[KV.VisibilityWithEnum("teachLimit", true, new int[]{2})]
	public float limitTime;
	[KV.VisibilityWithEnum("teachLimit", true, new int[]{2})]
	public float clickDelayTime;

	[KV.VisibilityWithBool("beTeachFinger", true)]
	public TeachFingerDic fingerDic;
	[KV.VisibilityWithBool("beTeachFinger", true)]
	public Vector3 fingerPos;
	[KV.VisibilityWithBool("beTeachFinger", true)]
	public bool beFingerLight;

	public TeachDialogEnum dialogEnum;
	[KV.VisibilityWithEnum("dialogEnum",true,new int[]{1,4})]
	public Vector2 dialogPos;

	[CNName("是否播放音效", false)]
	public bool bePlayAudio;
	[KV.VisibilityWithBool("bePlayAudio", true)]
	public AudioClip audioClip_teach;
}

/// <summary>
/// 教学管理
/// </summary>
public class TeachMgr :MonoBehaviour{

	public static TeachMgr self;

	/// <summary>
	/// One count per TeachEnum value, so enum values must stay below 20; all zero until
	/// GetTeachItemTimes runs.
	/// </summary>
	static int[] saveTeachItemTimes = new int[20];

	[Header("教学配置")]
	public TeachControl[] teachControl;

	void Awake(){
		self = this;
	}

	public int getTeachTimes(TeachEnum teachEnum){
		return saveTeachItemTimes [(int)teachEnum];
	}

	public void setTeachTimes(TeachEnum teachEnum,int timenum){
		// -2 overwrites the count as the finished marker; any other value is added, so a negative
		// value lowers it.
		if (timenum == -2) {
			saveTeachItemTimes [(int)teachEnum] = -2;
		} else {
			saveTeachItemTimes [(int)teachEnum] += timenum;
		} 
		SaveTeachItemTimes ();
	}

	/// <summary>
	/// 检验是否满足教学条件
	/// </summary>
	/// <returns>The teach.</returns>
	public TeachControl CheckTeach(TeachEnum teachenum,int chapterI){
		for (int i = 0; i < self.teachControl.Length ; i++) 
		{
			if (teachenum == this.teachControl [i].teachEnum)
			{
				// Matches the exact chapter, an entry with chapter -1 (any chapter), or for
				// Teach_YSQ any chapter at or after the configured one.
				if (chapterI == teachControl [i].teachChaperI || teachControl[i].teachChaperI == -1|| teachenum == TeachEnum.Teach_YSQ && chapterI >= teachControl [i].teachChaperI)//-1没有限制 赤影泉特殊处理
				{
					if (teachControl [i].teachMaxTime == -1 || teachControl [i].teachMaxTime > getTeachTimes(teachenum))
					{
						// Needed because -2 is below any non-negative maximum, so the count test
						// alone would let a finished type through.
						if (getTeachTimes(teachenum) != -2) 
						{
							return this.teachControl [i];
						}
					}
				}
			}
		}
		return null;
	}

	/// <returns><c>true</c>, if teach over was checked, <c>false</c> otherwise.</returns>
	public bool CheckTeachOver(TeachEnum teachenum){
		for (int i = 0; i < self.teachControl.Length ; i++) 
		{
			if (teachenum == self.teachControl [i].teachEnum)
			{
				// A maximum of -1 means unlimited, so the type is over only when marked -2.
				// Example: maximum 3 with count 3 returns true; count 2 falls through to later
				// entries.
				if (teachControl [i].teachMaxTime == -1 && self.getTeachTimes(teachenum) != -2)
				{
					return false;
				}
				else if(this.teachControl [i].teachMaxTime <= self.getTeachTimes(teachenum) || self.getTeachTimes(teachenum) == -2)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 获取本地数据
	/// </summary>
	public static void GetTeachItemTimes()
	{
		for(int i = 0;i < saveTeachItemTimes.Length;i++)
		{
			// Keys run teachTimes1 to teachTimes20, one above the slot index; missing keys load as
			// 0.
			saveTeachItemTimes [i] = PlayerPrefs.GetInt("teachTimes" + (i+1), 0);
		}
	}

	/// <summary>
	/// 保存本地数据
	/// </summary>
	public static void SaveTeachItemTimes()
	{
		for(int i = 0;i < saveTeachItemTimes.Length;i++)
		{
			PlayerPrefs.SetInt("teachTimes" + (i+1), saveTeachItemTimes[i]);
		}
	}

}
