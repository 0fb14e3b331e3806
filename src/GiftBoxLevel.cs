/// <summary>
/// Charge ids of gift boxes, used as plain ints.
/// </summary>
public static class GiftBoxLevel
{
    public const int 最高等级礼包 = 49;   //ItemID.MaxLevel
}
