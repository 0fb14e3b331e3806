/// <summary>
/// KingIdleAni indexes BossHpConfigues by (int)bossType, so values run 0..N-1 in array order.
/// </summary>
public enum BossType
{
    第一形态,
    第二形态,
}
