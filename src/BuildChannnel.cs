/// <summary>
/// The channel a build is made for (InitSet).
/// </summary>
public enum BuildChannnel
{
    Normal,
    UUC,
}
