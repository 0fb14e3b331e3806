// GameDataType: charge ids checked for month-gift offers.
public enum GameDataType
{
    tequan_rewnews_2 = 4,
}
