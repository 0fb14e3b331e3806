/// <summary>
/// Item kinds with explicit, gapped values, where each unassigned entry continues from the one
/// before it: Diamond is 1, Coin 2, Physical 3, GameLevel 4 and VIP2 7. Values 5, 8–9, 15–19, 25–39
/// and 54–55 are unused, and each temporary role (10–14) sits exactly 10 below its purchased
/// counterpart (20–24).
/// </summary>
public enum ItemEnum
{
    NONE = 0,
    Diamond,//判断是否不足，并有id
    Coin,
    Physical,
    GameLevel,
    VIP1 = 6,
    VIP2,
    Role1_T = 10,           //--临时轮胎npc
    Role2_T = 11,           //--临时熊大和熊二的身体
    Role3_T = 12,           //--临时熊二的身体
    Role4_T = 13,           //--临时熊大npc
    Role5_T = 14,           //--临时熊二npc
    Role1_P = 20,           //--购买轮胎npc
    Role2_P = 21,           //--购买熊大和熊二的身体
    Role3_P = 22,           //--购买熊二的身体
    Role4_P = 23,           //--购买熊大npc
    Role5_P = 24,           //--购买熊二npc
    Relive = 40,            //--复活礼包
    Repair = 41,            //--修复礼包
    NomalTreasure = 42,
    SpecialTreasure = 43,
    Lottery = 44,
    Gift_CJ = 45,           //--初级礼包
    Gift_WD = 46,           //--温带礼包
    Gift_KX = 47,           //--卡喜礼包
    Gift_QG = 48,           //--强哥礼包
    MaxLevel = 49,
    Coin_30000 = 50,
    Coin_150000 = 51,
    Diamond_20 = 52,
    Diamond_180 = 53,
    Gift_LHQ = 56,
}
