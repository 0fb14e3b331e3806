// ShakeType: which screen-shake camera CameraMgr.shakeScreen turns on.
public enum ShakeType
{
    shakeType1,     //ShakeScreenCamera
    shakeType2,     //ShakeScreenCamera2
}
