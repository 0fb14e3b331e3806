/// <summary>
/// Names are the prefab names under Resources/Weather; values go to the Animator's StateI.
/// Null is 0, the reset value and the default of DynamicObject.curType.
/// </summary>
public enum weatherType
{
    Null,
    Snow,
    Leaf,
}
