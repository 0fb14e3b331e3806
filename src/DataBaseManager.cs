/*
 * Loads the card and partner tables through UDataManager into their managers on Awake, then
 * matches each table against its saved list under a fixed key. When no save exists, or the saved
 * entry count differs from the table count, the saved list is rebuilt with one all-false entry per
 * table row in table order. Card data goes back to storage through SaveCardData, which
 * CardDataManager calls after each change; partner data goes back through SavePartnerData.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataBaseManager : WSingleMono<DataBaseManager>
{
    /// <summary>
    /// 手机上存储的卡片数据的Key
    /// </summary>
    public const string SaveCardListKey = "CardDataList";

    /// <summary>
    /// 手机上存储的小友伴数据的Key
    /// </summary>
    public const string SavePartnerKey = "SavePartnerKey";

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        // Cards are read before partners. Both steps write into the lists held by
        // CardDataManager.self and PartnerDataManager.self.
        InitReadData();
    }

    #region Card相关

    /// <summary>
    /// 读取卡片数据
    /// </summary>
    private void ReadCardData()
    {
        //获取卡片基础数据
        CardDataManager.self.baseCardList = UDataManager.Find<UDataCard>();
        //如果没有存储卡片数据
        if (!SaveDataManager.HasKey(SaveCardListKey))
        {
            // With no save yet, a fresh all-false list is built and stored right away.
            ResetCardData();
        }
        //如果存在卡片数据
        else
        {
            //将卡片数据读入到游戏中
            CardDataManager.self.saveCardList = ReadCardDataFromKey();
            //如果数据数量不一致时
            if (CardDataManager.self.baseCardList.Count != CardDataManager.self.saveCardList.Count)
            {
                // Only counts are compared, so a save with the same number of entries but
                // different ids is kept as is. Rebuilding discards every obtained and reward flag.
                // The Clear is needed because ResetCardData appends to saveCardList instead of
                // replacing it.
                CardDataManager.self.saveCardList.Clear();
                ResetCardData();
            }
        }
    }
    /// <summary>
    /// 重置卡片数据
    /// </summary>
    private void ResetCardData()
    {
        //卡片的基础数据
        for (int i = 0; i < CardDataManager.self.baseCardList.Count; i++)
        {
            //将卡片的基础数据转化为卡片存储数据
            CardData _t_cd = new CardData(CardDataManager.self.baseCardList[i].id, false, false);
            //存入到游戏存储数据中
            CardDataManager.self.saveCardList.Add(_t_cd);
        }
        //保存到手机上
        SaveCardData();
    }
    /// <summary>
    /// 保存卡片数据
    /// </summary>
    public void SaveCardData()
    {
        SaveDataManager.SaveData(SaveCardListKey, CardDataManager.self.saveCardList);
    }
    /// <summary>
    /// 从本地上读取卡片数据
    /// </summary>
    /// <returns></returns>
    private List<CardData> ReadCardDataFromKey()
    {
        return SaveDataManager.ReadData<List<CardData>>(SaveCardListKey);
    }
    #endregion

    #region Partner相关
    /// <summary>
    /// 读取伙伴数据
    /// </summary>
    private void ReadPartnerData()
    {
        //将小伙伴数据获取到
        PartnerDataManager.self.basePartnerList = UDataManager.Find<UDataPartner>();

        //如果没有保存数据
        if (!SaveDataManager.HasKey(SavePartnerKey))
        {
            ResetPartnerData(PartnerDataManager.self.basePartnerList);
        }
        //如果有保存数据
        else
        {
            PartnerDataManager.self.savePartnerList = ReadPartnerDataFromKey();
            // This is the same count-only check used for cards. The Clear is needed because
            // ResetPartnerData appends.
            if (PartnerDataManager.self.savePartnerList.Count != PartnerDataManager.self.basePartnerList.Count)
            {
                PartnerDataManager.self.savePartnerList.Clear();
                ResetPartnerData(PartnerDataManager.self.basePartnerList);
            }
        }
    }
    /// <summary>
    /// 重置小伙伴数据
    /// </summary>
    private void ResetPartnerData(List<UDataPartner> basePartnerList)
    {
        // Unlike ResetCardData, this fills only the in-memory list; it reaches storage the next
        // time SavePartnerData runs.
        for (int i = 0; i < basePartnerList.Count; i++)
        {
            PartnerDataManager.self.savePartnerList.Add(new PartnerData(basePartnerList[i].id, false));
        }
    }

    /// <summary>
    /// 保存小伙伴数据
    /// </summary>
    public void SavePartnerData()
    {
        SaveDataManager.SaveData(SavePartnerKey, PartnerDataManager.self.savePartnerList);
    }
    /// <summary>
    /// 从保存的key中读取小伙伴数据
    /// </summary>
    /// <returns></returns>
    private List<PartnerData> ReadPartnerDataFromKey()
    {
        return SaveDataManager.ReadData<List<PartnerData>>(SavePartnerKey);
    }


    #endregion

    /// <summary>
    /// 全部数据的读取
    /// </summary>
    private void InitReadData()
    {
        ReadCardData();
        ReadPartnerData();
    }

}
