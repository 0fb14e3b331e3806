/// <summary>
/// ONCE is 0: MovePathControl chains paths through the end callback, which only a path that ends
/// calls.
/// </summary>
public enum eWrapMode
{
    ONCE,
    LOOP,
}
