/// <summary>
/// The stages of the plane's fly mode.
/// </summary>
public enum FlyModelState
{
    Fly_Start,
    Fly_Idle,
    Fly_Run,
    Fly_End,
}
