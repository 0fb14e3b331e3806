/// <summary>
/// The same ids as ItemEnum: Diamond 1, Coin 2, Coin_30000..Diamond_180 50-53.
/// </summary>
public enum GItemType
{
    Diamond = 1,
    Gold = 2,
    GoldPackage0 = 50,      //小金币包
    GoldPackage2 = 51,      //大金币包
    DiamondPackage0 = 52,   //小钻石包
    DiamondPackage2 = 53,   //大钻石包
}
