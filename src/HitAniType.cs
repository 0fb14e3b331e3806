/// <summary>
/// HitAni shows aniImgs[(int)type], so values run 0..N-1 in sprite order.
/// </summary>
public enum HitAniType
{
    Hit1,
    Hit2,
    Hit3,
    Hit4,
}
