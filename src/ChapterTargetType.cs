/// <summary>
/// Values follow the switch order of LevelTarget and SettleTarget. Tushaweishou, Jiujun, Boss,
/// Smash_Cage and JianGe are the older names that ChapterMgr's inspector attributes still use.
/// </summary>
public enum ChapterTargetType
{
    Resuce_Animal_Mode,     //模式营救小动物关卡(现已废除)
    Resuce_Animal,          //营救小动物关卡(现已废除)
    Resuce_Boss,            //营救BOSS关卡
    Limit_Time,             //限时守护
    Reach_End,              //终点模式
    FlyDistance,            //飞行关卡
    SmashCage,              //破坏笼子关卡
    Tushaweishou = Resuce_Animal_Mode,
    Jiujun = Resuce_Animal,
    Boss = Resuce_Boss,
    Smash_Cage = SmashCage,
    JianGe = FlyDistance,
}
