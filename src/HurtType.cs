/// <summary>
/// NON is 0: default(HurtType) is read as "no hurt type".
/// </summary>
public enum HurtType
{
    NON,
    Red,            //受击变红
    HardHurt,       //硬直
    Stun,           //眩晕
    Forzen,         //冰冻
    SpecialHurt,
    Immobilize,     //定身
    Down,           //击倒
    FlyAway,        //击飞
}
