/*
 * Holds scene-configured sprite tables, per-chapter role push entries and boss names, and exposes
 * them through a static instance assigned in Start. The static getItemImg overloads map either a
 * PayTypeEnum or a numeric item ID onto slots of gameObjImgs, and unmatched input falls back to
 * slot 0. Every static lookup reads self, so nothing may call them before this component's Start
 * has run.
 */
using UnityEngine;

public class Constant : MonoBehaviour {
	/// <summary>
	/// Null until Start runs; set to whichever instance started last.
	/// </summary>
	public static Constant self;
	/// <summary>
	/// 0-钻石，1-金币，2-体力，3-4-坦克碎片，5-6-飞机碎片
	/// </summary>
	public Sprite[] gameObjImgs;
	/// <summary>
	/// 角色等级标志
	/// </summary>
	public Sprite[] starLvImg;
	public Sprite[] tankDebrisImg;
	public Sprite[] planeDebrisImg;
	
	/// <summary>
	/// One push rule: in chapter chapterI, for role type roleType, GetPushRole returns roleI.
	/// </summary>
	[System.Serializable]
	public class PushRole{
		public int chapterI;
		public RoleType roleType;
		public int roleI;
	}

	/// <summary>
	/// 推送某关卡的角色
	/// </summary>
	public PushRole[] pushRole;

	/// <summary>
	/// 结算界面推送的Boss名字
	/// </summary>
	public string[] BossName;
	/// <summary>
	/// Ratio from screen pixels to a 960x540 reference; on a 1920x1080 screen both are 0.5. Not
	/// serialized, so inspector values never override the computed ones.
	/// </summary>
	[System.NonSerialized]public float uiScaleX;
	[System.NonSerialized]public float uiScaleY;
	void Start () {
		self = this;
        uiScaleX = 960f / Screen.width;
        uiScaleY = 540f / Screen.height;
	}

    /// <summary>
    /// 根据物品类型获取对应的物品资源
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static Sprite getItemImg(PayTypeEnum type)
    {
        // Any type not listed here, such as RMB, gets the diamond slot 0.
        switch (type)
        {
            case PayTypeEnum.Coin: return self.gameObjImgs[1];
            case PayTypeEnum.Diamond: return self.gameObjImgs[0];
            case PayTypeEnum.Enargy: return self.gameObjImgs[2];
            case PayTypeEnum.SuiPian_RoleP_3: return self.gameObjImgs[5];
            case PayTypeEnum.SuiPian_RoleP_4: return self.gameObjImgs[6];
            case PayTypeEnum.SuiPian_RoleT_3: return self.gameObjImgs[3];
            case PayTypeEnum.SuiPian_RoleT_4: return self.gameObjImgs[4];
        }
        return self.gameObjImgs[0];
    }
    /// <summary>
    /// Numeric mirror of the enum overload: ID 1 gives slot 0, 2 gives slot 1, 3 gives slot 2, and
    /// 30 to 33 give slots 3 to 6; any other ID gets slot 0.
    /// </summary>
    public static Sprite getItemImg(int itemID)
    {
        switch (itemID)
        {
            case 2: return self.gameObjImgs[1];
            case 1: return self.gameObjImgs[0];
            case 3: return self.gameObjImgs[2];
            case 32: return self.gameObjImgs[5];
            case 33: return self.gameObjImgs[6];
            case 30: return self.gameObjImgs[3];
            case 31: return self.gameObjImgs[4];
        }
        return self.gameObjImgs[0];
    }
    /// <summary>
    /// 根据物品类型获取对应的物品名称
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string getObjStr(PayTypeEnum type)
    {
        switch (type)
        {
            case PayTypeEnum.Coin : return "金币";
            case PayTypeEnum.Diamond : return "钻石";
            case PayTypeEnum.RMB : return "元";
            case PayTypeEnum.SuiPian_RoleT_3 : return "工程车碎片";
            case PayTypeEnum.SuiPian_RoleT_4 : return "机甲碎片";
            case PayTypeEnum.SuiPian_RoleP_3: return "玩具机碎片";
            case PayTypeEnum.SuiPian_RoleP_4: return "星际碎片";
        }
        return "金币";
    }

	/// <summary>
	/// Returns -1 when popping roles is switched off or no entry matches; with duplicate chapter
	/// and type pairs the first entry in the array wins.
	/// </summary>
	public int GetPushRole(RoleType roleType,int chapterI)
	{
		if(!AldeniaManager.GetInstance.bePopRole){
			return -1;
		}
		for (int i = 0; i < pushRole.Length; i++) {
			if(chapterI == pushRole[i].chapterI && roleType == pushRole[i].roleType){
				return pushRole[i].roleI;
			}
		}
		return -1;
	}

	/// <summary>
	/// The enum value is the array index; an index past the end or a null entry falls back to
	/// BossName[0].
	/// </summary>
	public string GetBossName(ChapterBossEnum bossEnum){
		int index = (int)bossEnum;
		if(index < BossName.Length && BossName[index] != null){
			return BossName[index];
		}
		return BossName [0];
	}
}
