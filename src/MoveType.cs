/// <summary>
/// How ChangeInCameraMove moves.
/// </summary>
public enum MoveType
{
    TowardMove,
}
