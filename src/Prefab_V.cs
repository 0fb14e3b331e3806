/// <summary>
/// Values are implicit, OldPrefab is 0 and NewPrefab is 1.
/// </summary>
public enum Prefab_V
{
    OldPrefab, //老的资源
    NewPrefab  //新的资源
}
