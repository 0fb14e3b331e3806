/// <summary>
/// Item ids of gift goods.
/// </summary>
public enum GoodsType
{
    Gift_Role2 = 46,    //ItemID.Gift_WD
}
