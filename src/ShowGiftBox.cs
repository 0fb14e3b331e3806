/*
 * Holds gift-offer rows parsed from a config string and decides, for each UI location, whether to
 * open a gift panel. GetShowGiftBoxData fills showGiftBoxData and hasShowGiftBox, which the query
 * methods check before reading rows. beShowGiftBox rolls each row that matches the location and
 * keeps the cheapest eligible offer priced under 50. It then spends one of that row's remaining
 * shows, closes the current screen for one offer and hands off to openGiftBox. Two other queries
 * report whether config rows enable the red-packet button or the role-trial purchase.
 */
using UnityEngine;
using System;

public class ShowGiftBox : MonoBehaviour {

    /// <summary>
    /// Set in Awake; callers reach the component through this field.
    /// </summary>
    public static ShowGiftBox self;



    /// <summary>
    /// Stays false until a config string yields at least one row; while it is false, beShowGiftBox
    /// returns false and the other two queries return false unless the popUpPayment override
    /// applies.
    /// </summary>
    bool hasShowGiftBox = false;
    //int[0]礼包Id
    //int[1]展示位置の枚举
    //int[2]此条礼包的几率，乘以100
    //int[3]此条礼包的显示次数
    int[][] showGiftBoxData;

    /// <summary>
    /// Records which result panel the settle screen hid, so the close callback in openGiftBox
    /// reopens the same one.
    /// </summary>
    bool isSuccessSet = false;

    void Awake()
    {
        self = this;
    }

    #region 启动时读取配置文件数据

    /// <summary>
    /// 主要赋值showGiftBoxData
    /// </summary>
    /// <param name="data"></param>
    public void GetShowGiftBoxData(string data)
    {
        // Example: "2_6_30_1,11_4_100_2" gives rows {2,6,30,1} and {11,4,100,2}; a string with no
        // comma is parsed as a single row.
        if (data.Contains(","))
        {
            string[] split = data.Split(',');
            // Sized for every entry; parsed rows are packed from the front and the array is
            // trimmed to the parsed count afterwards.
            showGiftBoxData = new int[split.Length][];
            int count = 0;
            for (int i = 0; i < split.Length; i++)
            {
                // A comma-separated entry without an underscore comes back null and is skipped.
                int[] index = getData(split[i]);
                if (index != null)
                {
                    showGiftBoxData[count++] = index;
                }
            }
            Array.Resize(ref showGiftBoxData, count);

            // Only parsed rows are kept; with none there is nothing to show.
            if (count == 0)
            {
                hasShowGiftBox = false;
                return;
            }
            hasShowGiftBox = true;
        }
        else
        {
            // Without a comma the whole string is one row; if it has no underscore, the box is
            // disabled and showGiftBoxData is not replaced.
            int[] index = getData(data);
            if (index == null)
            {
                hasShowGiftBox = false;
                return;
            }
            showGiftBoxData = new int[1][];
            showGiftBoxData[0] = index;
            hasShowGiftBox = true;
        }
        hasShowGiftBox = true;
    }

    /// <summary>
    /// Splits one entry on underscores into integers. int.Parse throws on any non-numeric part, and
    /// the exception leaves GetShowGiftBoxData. beShowGiftBox reads four fields, so each row needs
    /// at least four.
    /// </summary>
    int[] getData(string str_data)
    {
        if (str_data.Contains("_"))
        {
            string[] split = str_data.Split('_');
            int[] intArrary = new int[split.Length];
            for (int i = 0; i < split.Length; i++)
            {
                intArrary[i] = int.Parse(split[i]);
            }
            return intArrary;
        }
        return null;
    }
    #endregion




    #region 要显示的礼包配置
    /// <summary>
    /// 显示展示礼包
    /// </summary>
    /// <returns></returns>

    public bool beShowGiftBox(GiftBoxPathEnum pathenum)
    {
        if (!hasShowGiftBox)
        {
            return false;
        }
        // When AldeniaManager.GetInstance.JudgeChannel() returns true, no offer is shown at any
        // location.
        if (AldeniaManager.GetInstance.JudgeChannel())
        {
            return false;
        }
        // curmoney starts at 50, so only offers priced strictly below 50 qualify. Each later
        // candidate must be strictly cheaper than the current pick, so on equal prices the earlier
        // row wins.
        GiftBoxEnum curgiftenum = GiftBoxEnum.Gift_NULL;
        float curmoney = 50;
        // Row index of the current pick, used afterwards to spend one of its shows.
        int curboxindex = 0;

        // Every matching row is rolled separately, so several rows can pass and compete on price
        // in one call.
        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            //如果展示位置相同
            if ((int)pathenum == showGiftBoxData[i][1])
            {
                //如果有这个显示次数
                if (showGiftBoxData[i][3] > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, giving 1 to 99. A
                    // row with chance 30 passes for 30 of those 99 values, and a row with chance
                    // 99 or more always passes.
                    int index = UnityEngine.Random.Range(1, 100);
                    if (index <= showGiftBoxData[i][2])
                    {
                        // Field 0 picks the offer. Every case except 11 first checks that the
                        // player has not already bought or owned the item. Ids without a case,
                        // such as 12, are never picked here.
                        switch (showGiftBoxData[i][0])
                        {
                            case 2:
                                if (!PanelVip.beBuyVip1)
                                {
                                    if (curmoney > PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.OpenGift, true).priceInRMB)
                                    {
                                        curgiftenum = GiftBoxEnum.黄金VIP;
                                        curmoney = PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.OpenGift, true).priceInRMB;
                                        curboxindex = i;
                                    }
                                }
                                break;
                            case 1:
                                if (!PanelVip.beBuyVip2)
                                {
                                    if (curmoney > PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.OpenGift, true).priceInRMB)
                                    {
                                        curgiftenum = GiftBoxEnum.钻石VIP;
                                        curmoney = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.OpenGift, true).priceInRMB;
                                        curboxindex = i;
                                    }
                                }
                                break;
                            case 3:
                                if (!PanelGiftRole1CJ.CheckBuy())
                                {
                                    if (curmoney > PaymentConfig.GetPayConfigItem(45, 1, DealPayReason.OpenGift, true).priceInRMB)
                                    {
                                        curgiftenum = GiftBoxEnum.熊大合体;
                                        curmoney = PaymentConfig.GetPayConfigItem(45, 1, DealPayReason.OpenGift, true).priceInRMB;
                                        curboxindex = i;
                                    }
                                }
                                break;
                            case 4:
                                if (!PanelGiftRole2WD.CheckBuy())
                                {
                                    if (curmoney > PaymentConfig.GetPayConfigItem(46, 1, DealPayReason.OpenGift, true).priceInRMB)
                                    {
                                        curgiftenum = GiftBoxEnum.熊二合体;
                                        curmoney = PaymentConfig.GetPayConfigItem(46, 1, DealPayReason.OpenGift, true).priceInRMB;
                                        curboxindex = i;
                                    }
                                }
                                break;
                            case 5:
                                if (!PanelGiftQGLW.beBuyGiftQGLW)
                                {
                                    if (curmoney > PaymentConfig.GetPayConfigItem(48, 1, DealPayReason.OpenGift, true).priceInRMB)
                                    {
                                        curgiftenum = GiftBoxEnum.强哥礼物;
                                        curmoney = PaymentConfig.GetPayConfigItem(48, 1, DealPayReason.OpenGift, true).priceInRMB;
                                        curboxindex = i;
                                    }
                                }
                                break;
                            case 7:
                                // Role-based offers look up the price by role item id and are
                                // skipped when no pay item comes back.
                                if (!GameDataSave.BeHas(RoleType.T_Tank, 3))
                                {
                                    WDebug.WLog("当前位置_" + i);
                                    LPayItem data = PaymentConfig.GetPayConfigItem(ItemID.GetRoleItemID(RoleType.T_Tank, 3), 1, DealPayReason.OpenGift, true);
                                    if (data != null)
                                    {
                                        if (curmoney > data.priceInRMB)
                                        {
                                            curgiftenum = GiftBoxEnum.金刚熊大;
                                            curmoney = data.priceInRMB;
                                            curboxindex = i;
                                        }
                                    }
                                }
                                break;
                            case 8:
                                if (!GameDataSave.BeHas(RoleType.T_Tank, 4))
                                {
                                    LPayItem data = PaymentConfig.GetPayConfigItem(ItemID.GetRoleItemID(RoleType.T_Tank, 4), 1, DealPayReason.OpenGift, true);
                                    if (data != null)
                                    {
                                        if (curmoney > data.priceInRMB)
                                        {
                                            curgiftenum = GiftBoxEnum.龙神机甲;
                                            curmoney = data.priceInRMB;
                                            curboxindex = i;
                                        }
                                    }
                                }
                                break;
                            case 9:
                                if (!GameDataSave.BeHas(RoleType.T_Plane, 3))
                                {
                                    LPayItem data = PaymentConfig.GetPayConfigItem(ItemID.GetRoleItemID(RoleType.T_Plane, 3), 1, DealPayReason.OpenGift, true);
                                    if (data != null)
                                    {
                                        if (curmoney > data.priceInRMB)
                                        {
                                            curgiftenum = GiftBoxEnum.飞船熊二;
                                            curmoney = data.priceInRMB;
                                            curboxindex = i;
                                        }
                                    }
                                }
                                break;
                            case 10:
                                if (!GameDataSave.BeHas(RoleType.T_Plane, 4))
                                {
                                    LPayItem data = PaymentConfig.GetPayConfigItem(ItemID.GetRoleItemID(RoleType.T_Plane, 4), 1, DealPayReason.OpenGift, true);
                                    if (data != null)
                                    {
                                        if (curmoney > data.priceInRMB)
                                        {
                                            curgiftenum = GiftBoxEnum.电玩熊二;
                                            curmoney = data.priceInRMB;
                                            curboxindex = i;
                                        }
                                    }
                                }
                                break;
                            // This offer has no purchase check, so it can be picked again while
                            // its row has shows left.
                            case 11:
                                if (curmoney > PaymentConfig.GetPayConfigItem(47, 1, DealPayReason.OpenGift, true).priceInRMB)
                                {
                                    curgiftenum = GiftBoxEnum.熊大的开心红包;
                                    curmoney = PaymentConfig.GetPayConfigItem(47, 1, DealPayReason.OpenGift, true).priceInRMB;
                                    curboxindex = i;
                                }
                                break;
                            // Also requires AldeniaManager.GetInstance.isCanShow001 before the
                            // price is compared.
                            case 6:
                                if (!PanelGiftLHQ.beBuyGiftLHQ)
                                {
                                    if (AldeniaManager.GetInstance.isCanShow001)
                                    {
                                        if (curmoney > PaymentConfig.GetPayConfigItem(56, 1, DealPayReason.OpenGift, true).priceInRMB)
                                        {
                                            curgiftenum = GiftBoxEnum.熊二支援礼包;
                                            curmoney = PaymentConfig.GetPayConfigItem(56, 1, DealPayReason.OpenGift, true).priceInRMB;
                                            curboxindex = i;
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        if (curgiftenum != GiftBoxEnum.Gift_NULL)
        {
            // Spends one show from the chosen row, so a row with count 1 opens its panel once
            // until the config is loaded again.
            showGiftBoxData[curboxindex][3]--;
            // Only this offer closes the current screen first; its panel's close callback in
            // openGiftBox reopens that screen.
            if (curgiftenum == GiftBoxEnum.熊大合体)
            {
                switch (pathenum)
                {
                    case GiftBoxPathEnum.Path_LoginClose:
                        PanelMainMenu.self.exitPanel();
                        break;
                    case GiftBoxPathEnum.Path_SelectChapter:
                        PanelSelectChapter.self.exitPanel();
                        break;
                    case GiftBoxPathEnum.Path_SelectPlane:
                        PanelSelectPlane.self.exitPanel();
                        break;
                    case GiftBoxPathEnum.Path_SelectTank:
                        PanelSelectTank.self.exitPanel();
                        break;
                    // On the settle screen the game HUD and UI pool are hidden, and the active
                    // result panel is hidden and recorded in isSuccessSet. If neither result panel
                    // is active, isSuccessSet keeps its earlier value.
                    case GiftBoxPathEnum.Path_Settle:
                        GamePanel.self.gameObject.SetActive(false);
                        Data.self.uiPool.gameObject.SetActive(false);
                        if (PanelGameFail.bePanelActive())
                        {
                            isSuccessSet = false;
                            PanelGameFail.self.gameObject.SetActive(false);
                        }
                        else if (PanelGameSuccess.bePanelActive())
                        {
                            isSuccessSet = true;
                            PanelGameSuccess.self.gameObject.SetActive(false);
                        }
                        break;
                    default:
                        break;
                }
            }
            openGiftBox(curgiftenum, pathenum);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Opens the panel for the chosen offer. Only 熊大合体 passes a close callback, which restores the
    /// screen that beShowGiftBox closed for the same path.
    /// </summary>
    void openGiftBox(GiftBoxEnum boxenum, GiftBoxPathEnum pathenum)
    {
        switch (boxenum)
        {
            case GiftBoxEnum.黄金VIP:
                PanelVip_Gold.OpenPanel(false, null);
                break;
            case GiftBoxEnum.钻石VIP:
                PanelVip_Diamond.OpenPanel(false, null);
                break;
            case GiftBoxEnum.熊大合体:
                if (pathenum == GiftBoxPathEnum.Path_LoginClose)
                {
                    PanelGiftRole1CJ.OpenPanel(false, null, () => { PanelMainMenu.OpenPanel(); });
                }
                else if (pathenum == GiftBoxPathEnum.Path_SelectTank)
                {
                    PanelGiftRole1CJ.OpenPanel(false, null, () => { PanelSelectTank.OpenPanel(false, false, false, true); });
                }
                else if (pathenum == GiftBoxPathEnum.Path_SelectPlane)
                {
                    PanelGiftRole1CJ.OpenPanel(false, null, () => { PanelSelectPlane.OpenPanel(false, false, false, true); });
                }
                else if (pathenum == GiftBoxPathEnum.Path_SelectChapter)
                {
                    PanelGiftRole1CJ.OpenPanel(false, null, () => { PanelSelectChapter.OpenPanel(true); });
                }
                else
                {
                    // Any other path, including the settle screen, restores the HUD, the UI pool
                    // and the result panel recorded in isSuccessSet.
                    PanelGiftRole1CJ.OpenPanel(false, null, () =>
                    {
                        GamePanel.self.gameObject.SetActive(true);
                        Data.self.uiPool.gameObject.SetActive(true);
                        if (isSuccessSet)
                        {
                            PanelGameSuccess.self.gameObject.SetActive(true);
                        }
                        else
                        {
                            PanelGameFail.self.gameObject.SetActive(true);
                        }
                    });
                }
                break;
            case GiftBoxEnum.熊二合体:
                PanelGiftRole2WD.OpenPanel(false, null);
                break;
            case GiftBoxEnum.强哥礼物:
                PanelGiftQGLW.OpenPanel(null);
                break;
            case GiftBoxEnum.金刚熊大:
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 3, true, false, null);
                break;
            case GiftBoxEnum.龙神机甲:
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, true, false, null);
                break;
            case GiftBoxEnum.飞船熊二:
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, 3, true, false, null);
                break;
            case GiftBoxEnum.电玩熊二:
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, 4, true, false, null);
                break;
            case GiftBoxEnum.熊二支援礼包:
                PanelGiftLHQ.OpenPanel(null);
                break;
            case GiftBoxEnum.熊大的开心红包:
                PanelGiftYSQ.OpenPanel(null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// InitSet.self.popUpPayment returns true before any other check. Otherwise it returns true
    /// when any row has id 11 at location 4, which GiftBoxPathEnum names Path_LotteryTank; the
    /// row's chance and remaining count are not consulted.
    /// </summary>
    public bool beShowGiftYSQBtn()
    {
        if (InitSet.self.popUpPayment)
        {
            return true;
        }
        if (!hasShowGiftBox)
        {
            return false;
        }
        if (AldeniaManager.GetInstance.JudgeChannel())
        {
            return false;
        }

        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            if (showGiftBoxData[i][1] == 4 && showGiftBoxData[i][0] == 11)
            {
                return true;

            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same gates as beShowGiftYSQBtn, then returns true when any row has id 12 at any
    /// location.
    /// </summary>
    public bool beShowTryRoleBuy()
    {
        if (InitSet.self.popUpPayment)
        {
            return true;
        }
        if (!hasShowGiftBox)
        {
            return false;
        }
        if (AldeniaManager.GetInstance.JudgeChannel())
        {
            return false;
        }

        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            if (showGiftBoxData[i][0] == 12)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

}
/// <summary>
/// The numeric values are what field 1 of a config row holds; beShowGiftBox compares them to the
/// row as ints by equality.
/// </summary>
public enum GiftBoxPathEnum
{
    Path_All = -1,//不限位置通配
    Path_LoginClose = 0,//主界面
    Path_SelectChapter = 1,//选关界面
    Path_SelectTank = 2,//选坦克
    Path_SelectPlane = 3,//选飞机
    Path_LotteryTank = 4,//抽熊大
    Path_LotteryPlane = 5,//抽熊二
    Path_Settle = 6,//胜利失败
    Path_XHDX = 7,//旌旗召唤
}
