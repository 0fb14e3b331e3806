using UnityEngine;

/// <summary>
/// Serializable lets Unity save these public fields and show them in the Inspector.
/// </summary>
[System.Serializable]
public class PrefabInfoData
{
    /// <summary>
    /// 唯一标识
    /// </summary>
    public int prefabID;
    /// <summary>
    /// 物体
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 路径
    /// </summary>
    public string prefabPath;
}
