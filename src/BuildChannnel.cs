// BuildChannnel: the channel a build is made for (InitSet).
public enum BuildChannnel
{
    Normal,
    UUC,
}
