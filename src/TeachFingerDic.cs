// TeachFingerDic: which way the tutorial finger points.
public enum TeachFingerDic
{
    F_LeftDown,
    F_RightDown,
    F_LeftUp,
    F_RightUp,
}
