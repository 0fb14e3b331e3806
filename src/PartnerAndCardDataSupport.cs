using System.Collections.Generic;
using UnityEngine;
using UTools;


/// <summary>
/// 卡片数据
/// </summary>
[System.Serializable]
public class CardData
{
    /// <summary>
    /// 卡片id
    /// </summary>
    public int cardID;
    /// <summary>
    /// 是否获得卡片
    /// </summary>
    public bool IsGet;
    /// <summary>
    /// 是否获得卡片的奖励
    /// </summary>
    public bool IsGetReward;
    /// <summary>
    /// Parameterless constructor for deserialization.
    /// </summary>
    public CardData() { }
    public CardData(int cardID, bool IsGet, bool IsGetReward)
    {
        this.cardID = cardID;
        this.IsGet = IsGet;
        this.IsGetReward = IsGetReward;
    }
}



/// <summary>
/// 小伙伴数据
/// </summary>
[System.Serializable]
public class PartnerData
{
    /// <summary>
    /// 小伙伴的ID
    /// </summary>
    public int partnerID;
    /// <summary>
    /// 是否获得小伙伴
    /// </summary>
    public bool isGetPartner;

    /// <summary>
    /// Parameterless constructor for deserialization.
    /// </summary>
    public PartnerData() { }
    public PartnerData(int id, bool isGet)
    {
        this.partnerID = id;
        this.isGetPartner = isGet;
    }
}

/// <summary>
/// UDataSupport extension wrappers that forward to the card and partner managers. The da and sp
/// parameters are unused.
/// </summary>
public static class MyDataSup
{
    /// <summary>
    /// 获取卡片队列
    /// </summary>
    /// <param name="da"></param>
    /// <returns></returns>
    public static List<int> GetCardIdList(this UDataSupport da)
    {
        List<int> cardIDs = new List<int>();
      
        for (int i = 0; i < CardDataManager.self.baseCardList.Count; i++)
        {
            cardIDs.Add(CardDataManager.self.baseCardList[i].id);
        }
        return cardIDs;
    }
    /// <summary>
    /// 获取卡片最大ID
    /// </summary>
    /// <param name="da"></param>
    /// <returns></returns>
    public static int GetCardMaxID(this UDataSupport da)
    {
        // Assumes the table is sorted by ID. The last row is taken as the maximum, and an empty
        // table throws.
        return CardDataManager.self.baseCardList[CardDataManager.self.baseCardList.Count - 1].id;
    }
    /// <summary>
    /// 获取卡片最小ID
    /// </summary>
    /// <param name="da"></param>
    /// <returns></returns>
    public static int GetCardMinID(this UDataSupport da)
    {
        // The first row is taken as the minimum, and an empty table throws.
        return CardDataManager.self.baseCardList[0].id;
    }
    /// <summary>
    /// 获取卡片名字
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public static string GetCardName(this UDataSupport da, int cardID)
    {
        return CardDataManager.self.GetBaseCardData(cardID).name;
    }
    /// <summary>
    /// 获取卡片图片名字
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public static string GetCardIconName(this UDataSupport da, int cardID)
    {
        return CardDataManager.self.GetBaseCardData(cardID).cardIcon;
    }
    /// <summary>
    /// 获取卡片奖励数据
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public static List<CardDataManager.CardRward> GetCardRewardData(this UDataSupport da, int cardID)
    {
        return CardDataManager.self.GetCardRewardData(cardID);
    }
    /// <summary>
    /// 获取卡片信息
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public static string GetCardInfo(this UDataSupport da, int cardID)
    {
        return CardDataManager.self.GetBaseCardData(cardID).cardInfo;
    }
    /// <summary>
    /// 获取卡片等级
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public static int GetCardLevel(this UDataSupport da, int cardID)
    {
        return CardDataManager.self.GetBaseCardData(cardID).cardLevel;
    }
    /// <summary>
    /// 设置卡片获取状态
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    public static void SetGetCard(this UDataSupport da, int cardID)
    {
        CardDataManager.self.SetGetCard(cardID);
    }
    /// <summary>
    /// 设置卡片奖励领取状态
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    public static void SetGetCardReward(this UDataSupport da, int cardID)
    {
        CardDataManager.self.SetGetCardReward(cardID);
    }


    /// <summary>
    /// 获取卡片存储数据
    /// </summary>
    /// <param name="da"></param>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public static CardData GetCardData(this UDataSupport da, int cardID)
    {
        // Builds a new copy each call, so editing the result never changes saved data. Unknown IDs
        // yield IsGet true and IsGetReward false.
        return new CardData(cardID, CardDataManager.self.IsGetThisCard(cardID), CardDataManager.self.IsGetCardReward(cardID));
    }
    /// <summary>
    /// 获取游戏完成获得的卡片
    /// </summary>
    /// <param name="da"></param>
    /// <returns></returns>
    public static UDataCard GetCardInGameDone(this UDataSupport da)
    {
        return CardDataManager.self.GetCard();
    }
    /// <summary>
    /// 获取没有领取奖励的卡片
    /// </summary>
    /// <param name="da"></param>
    /// <returns></returns>
    public static int GetNotRewardCard(this UDataSupport da)
    {
        return CardDataManager.self.GetNotRewardCard();
    }


    #region Partner相关

    /// <summary>
    /// 获取小伙伴ID队列
    /// </summary>
    /// <param name="sp"></param>
    /// <returns></returns>
    public static List<int> GetPartnerIDList(this UDataSupport sp)
    {
        List<int> _t_ids = new List<int>();
        for (int i = 0; i < PartnerDataManager.self.basePartnerList.Count; i++)
        {
            _t_ids.Add(PartnerDataManager.self.basePartnerList[i].id);
        }
        return _t_ids;
    }
    /// <summary>
    /// 判断是否有指定小伙伴
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static bool IsGetThisPartenr(this UDataSupport sp, int partnerID)
    {
        // Unknown IDs make GetSavePartner return null, so this throws.
        return PartnerDataManager.self.GetSavePartner(partnerID).isGetPartner;
    }
    /// <summary>
    /// 获取指定小伙伴的名称
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static string GatPartnerName(this UDataSupport sp, int partnerID)
    {
        // GetBasePartnerData returns null for unknown IDs, and the field access then throws. The
        // same applies to the getters below.
        return PartnerDataManager.self.GetBasePartnerData(partnerID).name;
    }
    /// <summary>
    /// 获取指定小伙伴的图标名称
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static string GetPatnerIcon(this UDataSupport sp, int partnerID)
    {
        return PartnerDataManager.self.GetBasePartnerData(partnerID).partnerIcon;
    }
    /// <summary>
    /// 获取小伙伴模型名称
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static string GetPartnerMod(this UDataSupport sp, int partnerID)
    {
        return PartnerDataManager.self.GetBasePartnerData(partnerID).modName;
    }
    /// <summary>
    /// 获取小伙伴获取游戏币的数量
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static int GetPartnerCoinInTime(this UDataSupport sp, int partnerID)
    {
        return PartnerDataManager.self.GetBasePartnerData(partnerID).getCoinCount;
    }
    /// <summary>
    /// 获取小伙伴获取游戏币的限制时间
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static int GetPatnerCoinLimit(this UDataSupport sp, int partnerID)
    {
        return PartnerDataManager.self.GetBasePartnerData(partnerID).getCoinLimit;
    }
    /// <summary>
    /// 设置获得指定小伙伴
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    public static void SetGetPartner(this UDataSupport sp, int partnerID)
    {
        WDebug.WLog(ColorDebug.黄,"获得小伙伴：" + partnerID);
        PartnerDataManager.self.SetGetPartner(partnerID);
    }
    /// <summary>
    /// 设置持续获取游戏币到限制值
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    public static void SetPartnerGetCoinTime(this UDataSupport sp, int partnerID)
    {
        PartnerDataManager.self.SetPartnerGetCoinTime(partnerID);
    }
    /// <summary>
    /// 获取小伙伴抓取游戏币之间的差值时间
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static System.TimeSpan GetPartnerTimeReduce(this UDataSupport sp, int partnerID)
    {
        return PartnerDataManager.self.GetPartnerTimeReduce(partnerID);
    }
    /// <summary>
    /// 获取小伙伴上一次抓取游戏币的时间
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public static System.DateTime GetPartnerTime(this UDataSupport sp, int partnerID)
    {
        return PartnerDataManager.self.GetPartnerTime(partnerID);
    }
    #endregion
}

















/// <summary>
/// 伙伴数据管理器
/// </summary>
public class PartnerDataManager : WSingleMono<PartnerDataManager>
{
    /// <summary>
    /// 表格基本数据
    /// </summary>
    public List<UDataPartner> basePartnerList = new List<UDataPartner>();

    /// <summary>
    /// 保存的伙伴数据
    /// </summary>
    public List<PartnerData> savePartnerList = new List<PartnerData>();

    /// <summary>
    /// 计算游戏币时间的保存Key
    /// </summary>
    public const string SaveTimeKey = "PartnerTime";

    /// <summary>
    /// 获取指定伙伴的表格基本数据
    /// </summary>
    /// <param name="partnerID">伙伴序列号</param>
    /// <returns></returns>
    public UDataPartner GetBasePartnerData(int partnerID)
    {
        // Returns null when no row matches.
        return basePartnerList.Find(pa => pa.id == partnerID);
    }
    /// <summary>
    /// 获取指定伙伴的保存数据
    /// </summary>
    /// <param name="partnerID">伙伴序列号</param>
    /// <returns></returns>
    public PartnerData GetSavePartner(int partnerID)
    {
        // The new instance is replaced by the out assignment. The result is null when the ID is
        // not saved.
        PartnerData _t_ppartnerData = new PartnerData();
        CheckIsHave(partnerID, out _t_ppartnerData);
        return _t_ppartnerData;
    }

    /// <summary>
    /// 设置获取指定伙伴
    /// </summary>
    /// <param name="partnerID">伙伴序列号</param>
    public void SetGetPartner(int partnerID)
    {
        PartnerData _t_pd = new PartnerData();
        // For an unknown ID, only the error is logged, and the timer call below also does nothing.
        if (CheckIsHave(partnerID, out _t_pd))
        {
            if (_t_pd.isGetPartner)
            {
                WDebug.WLog("已获得无需重复获得");
                return;
            }
            // Mutates the list element itself, so the save below writes it.
            _t_pd.isGetPartner = true;
            DataBaseManager.self.SavePartnerData();
        }

        //设置计算游戏币时间
        SetPartnerGetCoinTime(partnerID);

    }

    /// <summary>
    /// 设置伙伴从获得小伙伴的时间开始记时
    /// </summary>
    /// <param name="partnerID">伙伴序列号</param>
    public void SetPartnerGetCoinTime(int partnerID)
    {
        PartnerData _t_pd = new PartnerData();
        if (CheckIsHave(partnerID, out _t_pd))
        {
            //记录此刻时间
            WTimeManager.SaveTime(GetBasePartnerData(partnerID).name + SaveTimeKey,
                System.DateTime.Now);
        }
    }
    /// <summary>
    /// 获取伙伴当前获得游戏币的时间差值
    /// </summary>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public System.TimeSpan GetPartnerTimeReduce(int partnerID)
    {
        PartnerData _t_pd = new PartnerData();
        // Only logs on a miss. The lookup continues either way.
        CheckIsHave(partnerID, out _t_pd);
        return WTimeManager.GetReduceTime(GetBasePartnerData(partnerID).name + SaveTimeKey);
    }
    /// <summary>
    /// 获取伙伴上一次获得游戏币的具体时间
    /// </summary>
    /// <param name="partnerID"></param>
    /// <returns></returns>
    public System.DateTime GetPartnerTime(int partnerID)
    {
        PartnerData _t_pd = new PartnerData();
        CheckIsHave(partnerID, out _t_pd);
        return WTimeManager.GetTime(GetBasePartnerData(partnerID).name + SaveTimeKey);
    }
    /// <summary>
    /// 检查指定伙伴是否存在(只是检查，不取得数据)
    /// </summary>
    /// <param name="partnerID">伙伴序列号</param>
    /// <param name="data">返回的结果</param>
    /// <returns></returns>
    private bool CheckIsHave(int partnerID, out PartnerData data)
    {
        data = savePartnerList.Find(da => da.partnerID == partnerID);
        if (data == null)
        {
            WDebug.WLogError("没有获得当前ID的伙伴数据请检查:" + partnerID);
        }
        // True only when a saved entry with this ID exists.
        return data == null ? false : true;
    }

}
