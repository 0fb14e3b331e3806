/// <summary>
/// Which way the tutorial finger points.
/// </summary>
public enum TeachFingerDic
{
    F_LeftDown,
    F_RightDown,
    F_LeftUp,
    F_RightUp,
}
