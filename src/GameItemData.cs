/*
 * Item data types: a serializable pair of ItemEnum and count, plus ItemID constants with helpers
 * that map role items to and from a role type and index, and pay types to item IDs. Role item IDs
 * fill two blocks, 10–14 for tanks and 20–24 for planes, and index 0 is the first role of each
 * block.
 */
using System;

[Serializable]
public class GameItemData
{
    public ItemEnum itemEnum;
    public int itemNum;
}

//itemID = itemEnum + 1
//参照LItemDefine.cs
public class ItemID
{
    public const int NONE = 0;

    public const int Physical = 3;//体力
    public const int GameLevel = 4;//玩到哪一關
    public const int VIP1 = 6;//黄金VIP
    public const int VIP2 = 7;//钻石VIP

    //解锁坦克角色
    public const int Role1_T = 10;
    public const int Role2_T = 11;
    public const int Role3_T = 12;
    public const int Role4_T = 13;
    public const int Role5_T = 14;
    //解锁飞机角色
    public const int Role1_P = 20;
    public const int Role2_P = 21;
    public const int Role3_P = 22;
    public const int Role4_P = 23;
    public const int Role5_P = 24;
    //GameDataSave用的别名：体力、通关数、默认飞机(FollowC)、默认坦克
    public const int G_Energy = Physical;
    public const int G_PassChapterNum = GameLevel;
    public const int G_SummonC = Role1_P;
    public const int G_TankBullet = Role1_T;

    //角色角色碎片
    public const int SuiPian_RoleT_3 = 30;
    public const int SuiPian_RoleT_4 = 31;
    public const int SuiPian_RoleP_3 = 32;
    public const int SuiPian_RoleP_4 = 33;
    //复活
    public const int Relive = 40;
    //修复
    public const int Repair = 41;
    //普通宝箱钥匙
    public const int NomalTreasure = 42;
    //特殊宝箱钥匙
    public const int SpecialTreasure = 43;
    //抽奖
    public const int Lottery = 44;
    //强哥生日礼物
    public const int Gift_CJ = 45;
    //卧底熊二、卧底熊大礼包
    public const int Gift_WD = 46;
    //开心熊二、开心熊大礼包
    public const int Gift_KX = 47;
    //超级坦克和超级飞机终极礼包
    public const int Gift_QG = 48;

    public const int Gift_LHQ = 56;

    //游戏包中背的最大关卡
    public const int MaxLevel = 49;
    //金币
    public const int Coin_30000 = 50;
    public const int Coin_150000 = 51;
    public const int Diamond_20 = 52;
    public const int Diamond_180 = 53;

    //通过roleType和roleI获得itemId
    public static int GetRoleItemID(RoleType roleType, int roleI)
    {
        // roleI is added directly, so T_Tank with 2 gives 12, and any type other than T_Tank uses
        // the plane block.
        if (roleType == RoleType.T_Tank)
        {
            return Role1_T + roleI;
        }
        else
        {
            return Role1_P + roleI;
        }
    }

    public static Role GetRole(int itemId)
    {
        Role role = new Role();
        // -1 marks an ID outside both role blocks; roleType then keeps the default value of Role.
        role.roleI = -1;

        if (itemId >= Role1_T && itemId <= Role5_T)
        {
            role.roleType = RoleType.T_Tank;
            role.roleI = itemId - Role1_T;
        }
        else if (itemId >= Role1_P && itemId <= Role5_P)
        {
            role.roleType = RoleType.T_Plane;
            role.roleI = itemId - Role1_P;
        }

        return role;
    }

    /// <summary>
    /// 支付类型对应的道具ID
    /// </summary>
    /// <returns>The pay type item identifier.</returns>
    /// <param name="payTypeEnum">Pay type enum.</param>
    public static int GetPayTypeItemId(PayTypeEnum payTypeEnum)
    {
        // Coin maps to 2 and Diamond to 1, and any unlisted pay type falls back to 1, the same as
        // Diamond.
        switch (payTypeEnum)
        {
            case PayTypeEnum.Coin:
                return 2;
            case PayTypeEnum.Diamond:
                return 1;
            case PayTypeEnum.SuiPian_RoleT_3:
                return ItemID.SuiPian_RoleT_3;
            case PayTypeEnum.SuiPian_RoleT_4:
                return ItemID.SuiPian_RoleT_4;
            case PayTypeEnum.SuiPian_RoleP_3:
                return ItemID.SuiPian_RoleP_3;
            case PayTypeEnum.SuiPian_RoleP_4:
                return ItemID.SuiPian_RoleP_4;
            default:
                return 1;
        }
    }
}
