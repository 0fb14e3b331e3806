/// <summary>
/// Tank5 is 4, the transforming tank (Player id 4, Data.MaxPlayer - 1).
/// </summary>
public enum PlayerEnum
{
    Tank1,
    Tank2,
    Tank3,
    Tank4,
    Tank5,
}
