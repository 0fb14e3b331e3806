/// <summary>
/// Idle0 is 0, the default for an unset IdleType.
/// </summary>
public enum IdleType
{
    Idle0,  //其他状态
    Idle1,  //战斗状态
    Idle2,  //加载状态
}
