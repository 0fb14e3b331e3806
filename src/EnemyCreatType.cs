/// <summary>
/// How an EnemyCreat spawns its wave.
/// </summary>
public enum EnemyCreatType
{
    Normal,         //锁门刷怪
    Freedom,        //自由刷怪
    SmashBoss,
    Meet,           //怪物转向目标
}
