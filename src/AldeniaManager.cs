/*
 * A lazily created singleton that sits between the game and the LAldenia SDK. It wraps SDK calls
 * for channel login, customer service, mail, activities, ranking and CD keys. It also holds public
 * flags that UI code reads to decide which purchase-related elements to show. ShowServerControl
 * fills the flags from server parameters when the GeneralControl switch is on, and
 * initPusePaymentData then overrides them by channel ID and by InitSet.self.popUpPayment, so the
 * later call decides the final values. Reward payloads from the server are parsed as JSON, and
 * entries whose type prefix is "1" go to Data.self.ShowKeyAchieve.
 */
using UnityEngine;
using System.Collections.Generic;
using LSDK;
using UnityEngine.UI;
using LitJson;

public class AldeniaManager
{
    /// <summary>
    /// JudgeChannel compares against these IDs. A match switches off most UI flags in
    /// initPusePaymentData and narrows GetIsCanShow001 to the first and last entries.
    /// </summary>
    private string[] ChannelIDs = new string[] { "1000000", "2000000", "0002160", "0001582" };

    /// <summary>
    /// Filled from the server parameter "datetime" in ShowServerControl; it stays empty while
    /// GeneralControl is off.
    /// </summary>
    public string dataTime = string.Empty;              //玩家一直都在游戏里,10分钟的限制

    /// <summary>
    /// Backing field for GetInstance, created on the first read of that property.
    /// </summary>
    private static AldeniaManager mInstance;

    [System.NonSerialized]
    public bool ShowBtUI;

    /// <summary>
    /// Recomputed at the end of every ShowServerControl call, whether or not GeneralControl is on.
    /// </summary>
    [System.NonSerialized]
    public bool isCanShow001;
    [System.NonSerialized]
    public bool isShowCostConfirm = true;

    [System.NonSerialized]
    public bool bePopRole;//过关弹角色

    [System.NonSerialized]
    public bool ShowBigGold;

    [System.NonSerialized]
    public bool RandomControl;
    //是否显示角色购买
    [System.NonSerialized]
    public bool beStationBuy;
    //是否显示主动修复按钮
    [System.NonSerialized]
    public bool beRepairBtn;
    //是否显示联通连续包月礼包
    [System.NonSerialized]
    public bool beShowVipGet = true;
    /// <summary>
    /// Set only by initPusePaymentData when the channel ID is "2000000"; nothing in this class sets
    /// it back to false.
    /// </summary>
    public bool isCU_2000000;
    public static AldeniaManager GetInstance
    {
        get
        {
            if (mInstance == null) mInstance = new AldeniaManager();
            return mInstance;
        }
    }

    public void MustKeepInGame()
    {
    }

    #region 渠道登录
    public void ShowAboutChannel()
    {
        // Subscribes with +=, so each call adds another handler, and a later successful login runs
        // LoginQHSuccess once per subscription.
        LAldenia.OnChannelLoginListener += (success) =>
        {
            if (success)
            {
                LoginQHSuccess();
            }
        };

    }

    #endregion

    #region 网络检测
    public bool GetIsHaveInternet()
    {
        return LAldenia.Instance.IsHaveInternet;
    }
    #endregion

    /// <summary>
    /// 某些渠道强制震动
    /// </summary>
    /// <returns><c>true</c>, if validate UIC hannel was forced, <c>false</c> otherwise.</returns>
    public bool IsForceValidateUIChannel()
    {
        // Returns true when any one of these eight LChannelID flags is set.
        if (LChannelID.IsOppo
            || LChannelID.Is4399
            || LChannelID.IsHuawei
            || LChannelID.IsVIVO
            || LChannelID.IsCM
            || LChannelID.IsCU
            || LChannelID.IsCMMM
            || LChannelID.IsCT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 登录360成功
    /// </summary>
    public void LoginQHSuccess()
    {
        // Marks the login in Data, hides the main-menu button, then calls SetSaveData so the flag
        // becomes part of the saved data.
        Data.self.beLogin360 = true;
        PanelMainMenu.self.btn360TF.gameObject.SetActive(false);

        Data.self.SetSaveData();
    }

    /// <summary>
    /// 判断渠道号
    /// </summary>
    public bool JudgeChannel()
    {
        string Id = LAldenia.Instance.getChannelID();

        // A null or empty ID counts as no match.
        if (string.IsNullOrEmpty(Id))
        {
            return false;
        }
        // Exact string comparison, so "0002160" matches but "2160" does not.
        for (int i = 0; i < ChannelIDs.Length; i++)
        {
            if (Id == ChannelIDs[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取渠道号
    /// </summary>
    public string GetChannelId()
    {
        return LAldenia.Instance.getChannelID();
    }


    #region 友盟在线参数控制
    public void ShowServerControl()
    {
        // GeneralControl acts as a master switch. When it is false, or absent (the default is
        // false), every flag below keeps its current value.
        bool isOpen = LBaseData.GetServerParamB("GeneralControl", false);

        if (isOpen)
        {
            ShowBtUI = LBaseData.GetServerParamB("ShowBtUI", false);
            isShowCostConfirm = LBaseData.GetServerParamB("isShowCostConfirm", true);
            bePopRole = LBaseData.GetServerParamB("bePopRole", false);
            ShowBigGold = LBaseData.GetServerParamB("ShowBigGold", false);
            dataTime = LBaseData.GetServerParamS("datetime", string.Empty);
            beRepairBtn = LBaseData.GetServerParamB("beRepairBtn", false);
            beShowVipGet = LBaseData.GetServerParamB("beShowVipGet", true);

            // The raw "ShowGiftsbox" string, empty if absent, is handed to ShowGiftBox for
            // parsing.
            ShowGiftBox.self.GetShowGiftBoxData(LBaseData.GetServerParamS("ShowGiftsbox", string.Empty));
        }
        isCanShow001 = GetIsCanShow001();

       

    }

    bool GetIsCanShow001()
    {
        if (JudgeChannel())
        {
            // For a matching channel the result is true only on a CM card with ID "1000000" or
            // "0001582", so "2000000" or "0002160" gives false even with one. Other channels
            // return IsCMCard as is.
            return LPayment.Instance.paySDK.IsCMCard && (GetChannelId().Equals("1000000") || GetChannelId().Equals("0001582"));
        }
        return LPayment.Instance.paySDK.IsCMCard;

    }
    #endregion

    #region 客服
    public void OpenKefu()
    {
        LAldenia.Instance.OpenKefu();
    }
    #endregion

    #region 玩家UID和昵称
    public string GetUID()
    {
        string userId = LAldenia.Instance.UID;
        return userId;
    }

    public string GetNickName()
    {
        string nickName = LAldenia.Instance.NickName;
        return nickName;
    }

    public void UpdateNickName(string nickName)
    {
        // The result arrives asynchronously, and a failure is only logged.
        LAldenia.Instance.UpdateNickName(nickName, "123456789", (result, data) =>
        {
            Debug.LogError("服务器返回数据 ： " + data);
            if (!result)
            {
                Debug.LogError("昵称修改失败");
            }
        });
    }

    public bool IsNicknameMofifed()
    {
        string str = string.Empty;
        if (LAldenia.Instance.IsNicknameMofifed)
        {
            str += "玩家昵称已经修改过了";
        }
        else
        {
            str += "玩家还没有修改昵称";
        }

        str += "\n\n该判断仅限本地调用修改昵称，不联网检测";

        return LAldenia.Instance.IsNicknameMofifed;
    }

    #endregion

    #region 兑换码
    public void GetCDKey(string cdKey)
    {
        // On success the CD key panel closes. On failure a tip is shown only when online, so an
        // offline failure shows nothing.
        LAldenia.Instance.GetCDKeyData(cdKey, (result, data) =>
        {
            //返回消息回调的值和消息内容
            if (result)
            {
                PanelMainMenu.self.cdKeyPanel.gameObject.SetActive(false);
            }
            else
            {
                if (GetInstance.GetIsHaveInternet())
                {
                    UiMgr.self.panelShowTips.ShowWordTips("兑换码错误:");
                }
            }
        });
    }

    /// <summary>
    /// //后台数据下发
    /// </summary>
    /// <param name="value">Value.</param>
    public void giveUserReward(string value)
    {
        // Expects JSON with an integer "status" and, when status is 1, a "data" array of strings
        // split on '_'. For example, "1_5_10" becomes ["1","5","10"] and is passed whole to
        // addData, while an entry starting with "2" is skipped.
        JsonData json = JsonMapper.ToObject(value);

        int status = (int)json["status"];

        if (status == 1)
        {
            JsonData dataArr = json["data"];

            for (int i = 0; i < dataArr.Count; i++)
            {
                string data = dataArr[i].ToString();
                string[] str_data = data.Split('_');

                if (str_data[0] == "1")
                {
                    //增加道具
                    addData(str_data);
                }
            }
        }

        // Runs for every status, so the raw payload is logged and shown as a tip even when nothing
        // was granted.
        Debug.LogError("客户端giveUserReward = " + value);
        UiMgr.self.panelShowTips.ShowWordTips("giveUserReward:" + value);
    }

    /// <summary>
    /// 增加道具，如果状态成功 ，就直接增加，
    /// </summary>
    /// <param name="value">Value.</param>
    public void addUserItem(string value)
    {
        // Same parsing as giveUserReward, but without the log line and tip.
        JsonData json = JsonMapper.ToObject(value);

        int status = (int)json["status"];

        if (status == 1)
        {
            JsonData dataArr = json["data"];

            for (int i = 0; i < dataArr.Count; i++)
            {

                string data = dataArr[i].ToString();
                string[] str_data = data.Split('_');

                if (str_data[0] == "1")
                {
                    //增加道具
                    addData(str_data);
                }
            }
        }
    }

    /// <summary>
    /// 兑换码替代优惠券功能
    /// </summary>
    /// <param name="value">Value.</param>
    public void discount(string value)
    {
        // Expects an integer "chargeId" and a comma-separated "data" string. The items are granted
        // inside the payment callback; for example, "1_a,2_b" grants only the first piece.
        JsonData jd = JsonMapper.ToObject(value);

        int chargeId = (int)jd["chargeId"];

        Payment.GetInstance.CallChargeId(chargeId, 1, new System.Action<PayResultCode>((payResult) =>
        {
            //增加道具
            string str = jd["data"].ToString();
            string[] strArr = str.Split(',');

            foreach (string con in strArr)
            {
                string[] str_data = con.Split('_');

                if (str_data[0] == "1")
                {
                    //增加道具
                    addData(str_data);
                }
            }
        }));
    }

    string addData(string[] data)
    {
        // Passes the whole split array, type prefix included.
        return Data.self.ShowKeyAchieve(data);
    }

    #endregion

    #region 推广页
    public void GetAdPage()
    {
        LAldenia.Instance.GetAdPage();
    }
    #endregion

    #region 公告弹网页
    public void OpenWebPage()
    {
        LAldenia.Instance.OpenWebPage(string.Empty, string.Empty);
    }
    #endregion

    #region 打开聊天室
    public void OpenOnlineChatRoom()
    {
        // The chat room level comes from the Level of the VIP1 item.
        LAldenia.Instance.OpenOnlineChatRoom(LItemManager.Instance.GetItem(ItemID.VIP1).Level);    //根据黄金VIP来定
    }
    #endregion

    #region 邮件系统
    //显示邮件对话框
    public void ShowMailAbout()
    {
        LAldenia.Instance.ShowMailDialog("normal");
    }

    public void SetMailCountListener()
    {
        // Each call registers a callback that pushes the unread count to the main-menu badge.
        LAldenia.Instance.SetMailCountListener((count) =>
        {
            PanelMainMenu.self.showEmailNum(count);
        });
    }
    #endregion

    #region 活动
    public void ShowActivityPage()
    {
        // When the SDK reports no page, the tip tells an online state (activity not open yet) from
        // an offline one (check the network).
        if (!LAldenia.Instance.ShowActivityPage(false))
        {
            if (LAldenia.Instance.IsHaveInternet)
            {
                UiMgr.self.panelShowTips.ShowWordTips("活动暂未开启，敬请期待");
            }
            else
            {
                UiMgr.self.panelShowTips.ShowWordTips("数据异常，请检查你的网络");
            }
        }
    }

    public void ShowInitAdBuyPosition()
    {

        LAldenia.Instance.ShowInitAdBuyPosition(1);

    }

    #endregion

    #region 游戏排行榜
    public void GotRankData()
    {
        // Only logs the rank data; a null result does nothing.
        LRank.GetGameRank((data) =>
        {
            if (data != null)
            {
                Debug.LogError("距离活动结束还剩时间:" + data.overTime);
                Debug.LogError("玩家总数 : " + data.userCount);
                Debug.LogError("奖励图片 : " + data.imageUrl);
                Debug.LogError("当前玩家信息 : ");
                data.mSelf.LogShow();
                Debug.LogError("排行榜数据 : ");
                for (int i = 0; i < data.rankUsers.Count; ++i)
                {
                    data.rankUsers[i].LogShow();
                }

            }
        });
    }
    public void GameArchive()
    {
        // Uploads the full item data string as the archive; the response is only logged.
        LAldenia.Instance.GameArchive(LItemManager.Instance.GetItemDataString(), (result, data) =>
        {
            Debug.LogError("服务器返回数据:" + data);
        });
    }
    #endregion

    #region 乐语
    /// <summary>
    /// 弹窗客服排行
    /// </summary>
    public void ShowSDKRank()
    {
        LAldenia.Instance.ShowSDKRank("0");
    }
    #endregion

    #region 通用接口
    /// <summary>
    /// 提交道具
    /// </summary>
    public void CallCommonMethod()
    {
        Dictionary<string, string> TCommonParam = new Dictionary<string, string>();
        // Sends an empty "data" parameter to the SDK method "addRankDataT".
        TCommonParam["data"] = string.Empty;
        LAldenia.Instance.CallCommonMethod("addRankDataT", TCommonParam, data =>
        {
            Debug.LogError("通用接口回调数据 = " + data);
        });
    }
    #endregion

    /// <summary>
    /// 暂停支付页面管理
    /// </summary>
    public void initPusePaymentData()
    {

        // Three independent steps run in order. Matching channels turn off seven flags, channel
        // "2000000" turns off beShowVipGet and sets isCU_2000000, and popUpPayment turns all eight
        // flags on over both. For example, "2000000" with popUpPayment true ends with beShowVipGet
        // true and isCU_2000000 still true.
        if (JudgeChannel())
        {
            ShowBtUI = false;
            isShowCostConfirm = false;
            bePopRole = false;
            ShowBigGold = false;
            RandomControl = false;
            beStationBuy = false;
            beRepairBtn = false;
        }

        if (GetChannelId().Equals("2000000"))
        {
            beShowVipGet = false;
            isCU_2000000 = true;
        }

        if (InitSet.self.popUpPayment)
        {
            ShowBtUI = true;
            isShowCostConfirm = true;
            bePopRole = true;
            ShowBigGold = true;
            RandomControl = true;
            beStationBuy = true;
            beRepairBtn = true;
            beShowVipGet = true;
        }
    }

    /// <summary>
    /// 判断是否显示包号
    /// </summary>
    /// <returns><c>true</c>, if is show ban hao was gotten, <c>false</c> otherwise.</returns>
    public bool GetIsShowBanHao()
    {
        // True for a CU card or a CU channel.
        if (LPayment.Instance.paySDK.IsCUCard || LSDK.LChannelID.IsCU)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 电信的礼包信息
    /// </summary>
    /// <returns><c>true</c>, if is show month gift info was gotten, <c>false</c> otherwise.</returns>
    public bool GetIsShowMonthGiftInfo(int cagrfeID = -1)
    {

        WDebug.WLog("当前计费点_"+cagrfeID);
        // Any single condition hides the gift info: a CT card or channel, no internet, gift type
        // NO, already bought, cagrfeID not a monthly charge, or no month gift. The default -1 goes
        // to isMonthCharge unchanged.
        if (LPayment.Instance.paySDK.IsCTCard
            || LSDK.LChannelID.IsCT
            || !GetIsHaveInternet()
            || (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.NO)
            || LMonthGiftManager.GetIsMonthGiftHasBuy()
            ||!MonthGiftManager.self.isMonthCharge(cagrfeID)
            || !LMonthGiftManager.GetHasMonthGift()
            )
        {

            return false;
        }
        return true;
    }
}
