/*
 * A lazily created singleton that forwards play, consumption and page-view logs to
 * LAldenia.Instance.logSender. Play logs take the revive count and pass time from Data.self.
 * Consumption and page logs read the current top page from LLogPageManager.
 */
using UnityEngine;
using LSDK;

public class Logment
{





    private static Logment mInstance;

    public static Logment GetInstance
    {
        get
        {
            if (mInstance == null) mInstance = new Logment();
            return mInstance;
        }
    }
    #region 角色复活的



    // 通关与未通关的导弹个数 //无尽模式 拉开的距离
    // 记录对局，游戏结束时会到用
    public void SetDeathLog(bool beWin, int getCoins)
    {
        // This overload sends a distance of 0; the pass time is cast to int, dropping the
        // fraction.
        LAldenia.Instance.logSender.sendPlayLog(beWin, Data.self.curReviveNum, 0f, 0f, (int)Data.self.passGameUseTime, getCoins);
    }

    public void SetDeathLog(bool beWin, int getCoins, float distance)
    {
        // Same as above, but with the given distance.
        LAldenia.Instance.logSender.sendPlayLog(beWin, Data.self.curReviveNum, distance, 0f, (int)Data.self.passGameUseTime, getCoins);
    }
    #endregion

    #region 消费日志
    //count：消费金额  item_id：消费物品ID  pay_type：支付类型 forItemId:消费内存
    public void SetConsumeLog(int count, int forItemId, PayTypeEnum payType = PayTypeEnum.Diamond) //默认钻石
    {
        // The pay type becomes a currency item ID through GetPayTypeItemId, so the default Diamond
        // logs item 1.
        int item_id = ItemID.GetPayTypeItemId(payType);
        // The reason records forItemId with count 1 and the current top page ID.
        LAldenia.Instance.logSender.sendConsumeLog(count, item_id, LogData.Get(LPayReason.UseItemToItem, forItemId, 1, LLogPageManager.Instance.TopPageId));//默认是钻石
    }
    #endregion

    #region 进入界面
    public void SendPageLog(bool bePage, string forPageName, string remark = "")
    {
        // The page the player leaves is named by GetTopPage; forPageName is the target page.
        LAldenia.Instance.logSender.SendPageLog(bePage, GetTopPage(), forPageName, remark);
    }

    string GetTopPage()
    {
        // Maps the numeric top page ID 1–25 to a display name; any other ID yields an empty
        // string.
        int _pageId = LLogPageManager.Instance.TopPageId;
        string _pageName = string.Empty;
        switch (_pageId)
        {
            case 1: _pageName = "黄金vip界面";
                break;
            case 2:
                _pageName = "钻石vip界面";
                break;
            case 3: _pageName = "双vip界面";
                break;
            case 4: _pageName = "商店";
                break;
            case 5: _pageName = "熊大坦克选择界面";
                break;
            case 6:
                _pageName = "熊大坦克升级界面";
                break;
            case 7:
                _pageName = "熊二飞机选择界面";
                break;
            case 8:
                _pageName = "熊二飞机升级界面";
                break;
            case 9:
                _pageName = "关卡界面";
                break;
            case 10:
                _pageName = "体力购买界面";
                break;
            case 11:
                _pageName = "寻宝界面";
                break;
            case 12:
                _pageName = "寻宝奖励界面";
                break;
            case 13:
                _pageName = "成功结算界面";
                break;
            case 14:
                _pageName = "失败结算界面";
                break;
            case 15:
                _pageName = "角色复活界面";
                break;
            case 16:
                _pageName = "角色被动修复界面";
                break;
            case 17:
                _pageName = "角色主动修复界面";
                break;
            case 18: _pageName = "关卡开始目标界面";
                break;
            case 19: _pageName = "面板升级子界面";
                break;
            case 20:
                _pageName = "单个角色购买界面";
                break;
            case 21:
                _pageName = "强哥的生日礼物";
                break;
            case 22:
                _pageName = "超级熊大合体礼包";
                break;
            case 23:
                _pageName = "无敌熊二变身礼包";
                break;
            case 24:
                _pageName = "熊大的开心礼包";
                break;
            case 25:
                _pageName = "开始界面";
                break;
        }
        return _pageName;
    }

    #endregion
}
