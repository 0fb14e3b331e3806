/// <summary>
/// Charge ids checked for month-gift offers.
/// </summary>
public enum GameDataType
{
    tequan_rewnews_2 = 4,
}
