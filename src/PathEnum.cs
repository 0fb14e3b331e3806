// PathEnum: the path shape PathController hands to its PathInterpolator.
public enum PathEnum
{
    曲线,
    直线,
}
