/// <summary>
/// Whether a path point holds the mover for a while.
/// </summary>
public enum StopTimeType
{
    无,
    到达该点后停留一下,
}
