/*
 * Holds the card table rows and the player's saved per-card flags, and answers lookups and updates
 * on both. DataBaseManager fills both lists in its Awake; Start then splits the table into
 * fixed-award cards (isPassOne true) and random-draw cards. GetCard uses that split at the end of
 * a level: a fixed card for the current chapter comes first, otherwise one random card is rolled
 * against its probability. Every change to the saved flags is written out through
 * DataBaseManager.self.SaveCardData.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardDataManager : WSingleMono<CardDataManager>
{
    /// <summary>
    /// 基本数据
    /// </summary>
    public List<UDataCard> baseCardList = new List<UDataCard>();

    /// <summary>
    /// 保存数据
    /// </summary>
    public List<CardData> saveCardList = new List<CardData>();

    /// <summary>
    /// 概率卡片数据
    /// </summary>
    private List<UDataCard> probCardList = new List<UDataCard>();

    /// <summary>
    /// 非概率卡片数据
    /// </summary>
    private List<UDataCard> nonProbCardList = new List<UDataCard>();


    private void Awake()
    {

    }
    private void Start()
    {
        // The split runs once, so rows added to baseCardList after Start reach neither draw list.
        ClassifyCardList();
    }

    /// <summary>
    /// 分类
    /// </summary>
    private void ClassifyCardList()
    {
        for (int i = 0; i < baseCardList.Count; i++)
        {
            // A false isPassOne puts the card in the random pool; a true one puts it in the fixed
            // list that GetCard checks first.
            if (!baseCardList[i].isPassOne)
            {
                probCardList.Add(baseCardList[i]);
            }
            else
            {
                nonProbCardList.Add(baseCardList[i]);
            }
        }
    }

    /// <summary>
    /// 获取基础数据
    /// </summary>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public UDataCard GetBaseCardData(int cardID)
    {
        // When no id matches, the caller gets this fresh instance rather than null, after a log
        // line.
        UDataCard _t_bcd = new UDataCard();

        for (int i = 0; i < baseCardList.Count; i++)
        {
            if (baseCardList[i].id == cardID)
            {
                return baseCardList[i];
            }
        }
        WDebug.WLog("未找到当前ID对应的卡片基础数据:" + cardID);

        return _t_bcd;
    }
    /// <summary>
    /// 获取卡片奖励数据
    /// </summary>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public List<CardRward> GetCardRewardData(int cardID)
    {
        UDataCard _t_card = GetBaseCardData(cardID);

        List<CardRward> _t_rl = new List<CardRward>();
        // Ids and counts are parallel '_'-separated lists, and the i-th id pairs with the i-th
        // count. The id list drives the loop, so the count string needs at least as many parts,
        // and int.Parse throws on any non-numeric part. Example: "3_7" with "10_2" gives (3,10)
        // and (7,2).
        string[] _t_rids = _t_card.cardRewardID.Split('_');
        string[] _t_rnms = _t_card.cardRewardNum.Split('_');

        for (int i = 0; i < _t_rids.Length; i++)
        {
            CardRward _cr;
            _cr = new CardRward();
            _cr.rewardCount = int.Parse(_t_rnms[i]);
            _cr.rewardID = int.Parse(_t_rids[i]);

            _t_rl.Add(_cr);
        }

        return _t_rl;
    }

    /// <summary>
    /// 设置卡片状态
    /// </summary>
    /// <param name="cardID"></param>
    public void SetGetCard(int cardID)
    {
        // Every saved entry with this id is flagged, then the whole list is saved. An id missing
        // from saveCardList reads as already obtained in IsGetThisCard, so it only produces the
        // log below.
        if (!IsGetThisCard(cardID))
        {
            for (int i = 0; i < saveCardList.Count; i++)
            {
                if (saveCardList[i].cardID == cardID)
                {
                    saveCardList[i].IsGet = true;
                }
            }
            DataBaseManager.self.SaveCardData();
        }
        else
        {
            WDebug.WLog("已经获得卡片无需再获得");
        }

    }

    /// <summary>
    /// 设置卡片奖励领取状态
    /// </summary>
    /// <param name="cardID"></param>
    public void SetGetCardReward(int cardID)
    {
        // Only the reward flag is checked here, not whether the card itself was obtained.
        if (!IsGetCardReward(cardID))
        {
            for (int i = 0; i < saveCardList.Count; i++)
            {
                if (saveCardList[i].cardID == cardID)
                {
                    saveCardList[i].IsGetReward = true;
                }
            }
            DataBaseManager.self.SaveCardData();
        }
    }

    /// <summary>
    /// 是否获得指定卡片
    /// </summary>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public bool IsGetThisCard(int cardID)
    {
        for (int i = 0; i < saveCardList.Count; i++)
        {
            if (saveCardList[i].cardID == cardID)
            {
                return saveCardList[i].IsGet;
            }
        }
        WDebug.WLog("未获得当前卡片ID的数据：" + cardID);
        return true;
    }

    /// <summary>
    /// 是否获得指定卡片的奖励
    /// </summary>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public bool IsGetCardReward(int cardID)
    {
        for (int i = 0; i < saveCardList.Count; i++)
        {
            if (saveCardList[i].cardID == cardID)
            {
                return saveCardList[i].IsGetReward;
            }
        }
        WDebug.WLog("未获得当前卡片ID的数据：" + cardID);
        // Unknown ids return false here, the opposite default to IsGetThisCard.
        return false;
    }

    /// <summary>
    /// 获取没有领取奖励的卡片
    /// </summary>
    /// <returns></returns>
    public int GetNotRewardCard()
    {
        for (int i = 0; i < saveCardList.Count; i++)
        {
            // Returns the first card in save order that is obtained but still unrewarded, or 0
            // when none qualifies.
            if (saveCardList[i].IsGet && !saveCardList[i].IsGetReward)
            {
                return saveCardList[i].cardID;
            }
        }
        return 0;
    }

    /// <summary>
    /// 关卡结束获得卡片逻辑
    /// </summary>
    /// <returns></returns>
    public UDataCard GetCard()
    {
        UDataCard _t_card = null;

        //优先获得固定卡
        for (int i = 0; i < nonProbCardList.Count; i++)
        {
            // getCardCpID is compared one-based against the zero-based selectChapterI, so a value
            // of 1 matches chapter index 0. The first matching fixed card not yet obtained is
            // marked obtained and returned.
            if (nonProbCardList[i].getCardCpID - 1 == Data.self.selectChapterI &&!MyDataSup.GetCardData(UDataSupport.Instance, nonProbCardList[i].id).IsGet)
            {
                SetGetCard(nonProbCardList[i].id);
                return nonProbCardList[i];
            }
        }
        //随机获得主动卡
        int _t_cardI = Random.Range(0, probCardList.Count);
        // Random.Range with int bounds excludes the upper bound, so the index stays inside
        // probCardList.
        _t_card = probCardList[_t_cardI];
        _t_cardI = Random.Range(0, 100);
        // The roll runs from 0 to 99 and passes when it is at most prob*100. For example,
        // cardGetProb 0.3 passes on rolls 0 through 30. On a miss nothing is obtained and null is
        // returned.
        if (_t_cardI <= _t_card.cardGetProb * 100)
        {
            SetGetCard(_t_card.id);
            return _t_card;
        }
        WDebug.WLog("未随机获取到当前卡片");
        return null;
    }

    /// <summary>
    /// 卡片奖励的数据
    /// </summary>
    public struct CardRward
    {
        public int rewardID;

        public int rewardCount;
    }
}
