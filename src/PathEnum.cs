/// <summary>
/// The path shape PathController hands to its PathInterpolator.
/// </summary>
public enum PathEnum
{
    曲线,
    直线,
}
