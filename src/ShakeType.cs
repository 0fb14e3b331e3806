/// <summary>
/// Which screen-shake camera CameraMgr.shakeScreen turns on.
/// </summary>
public enum ShakeType
{
    shakeType1,     //ShakeScreenCamera
    shakeType2,     //ShakeScreenCamera2
}
