/// <summary>
/// How a BulletMovePath flies.
/// </summary>
public enum BulletPathEnum
{
    ShootLine,          //直线
    ShootTrackStart,    //开始时瞄准目标
    ShootTrackAlways,   //一直瞄准目标
}
