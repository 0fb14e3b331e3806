/// <summary>
/// TeachMgr shows limitTime for teachLimit 2, so Limit_Time is 2; 1 is not named in the code.
/// </summary>
public enum TeachLimit
{
    Limit_Null = 0,
    Limit_Time = 2,
}
