// FlyModelState: the stages of the plane's fly mode.
public enum FlyModelState
{
    Fly_Start,
    Fly_Idle,
    Fly_Run,
    Fly_End,
}
