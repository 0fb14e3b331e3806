/// <summary>
/// Two panel kinds with fixed integer values: PartPanel 0 and FullPanel 1.
/// </summary>
public enum PanelType
{
    PartPanel = 0,
    FullPanel
}
