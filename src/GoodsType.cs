// GoodsType: item ids of gift goods.
public enum GoodsType
{
    Gift_Role2 = 46,    //ItemID.Gift_WD
}
