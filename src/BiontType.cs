/// <summary>
/// A biont's kind, matched by Data.GetEnemyByType.
/// </summary>
public enum BiontType
{
    Non,
}
