// MoveType: how ChangeInCameraMove moves.
public enum MoveType
{
    TowardMove,
}
