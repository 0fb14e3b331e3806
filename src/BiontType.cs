// BiontType: a biont's kind, matched by Data.GetEnemyByType.
public enum BiontType
{
    Non,
}
