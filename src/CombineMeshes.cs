/*
 * Keeps a list of the distinct materials on every child MeshRenderer and merges the children into
 * static batches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 合并网格：DoRecord把同一预制体的实例放到一个父物体下后，先收集材质再合并。
/// </summary>
public class CombineMeshes : MonoBehaviour
{
    /// <summary>
    /// 子物体用到的材质
    /// </summary>
    [System.NonSerialized]
    public List<Material> materials = new List<Material>();

    public void GetChildMaterial()
    {
        materials.Clear();
        // Contains skips a material already listed, so each appears once however many renderers
        // share it.
        foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>())
            foreach (Material mat in mr.materials)
                if (!materials.Contains(mat)) materials.Add(mat);
    }

    /// <summary>
    /// 合并子物体，减少绘制次数
    /// </summary>
    public void Combine()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
