/// <summary>
/// PanelStoryDialog shows dialogDetailsTF[(int)roleType], so values run 0..N-1 in panel order.
/// </summary>
public enum DialogRole
{
    Role1,
    Role2,
}
