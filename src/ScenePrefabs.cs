/*
 * Holds per-child baked lightmap data for a scene prefab and exposes the component through a
 * static reference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


[System.Serializable]
public class BakedLightInfo
{
    /// <summary>
    /// 子集物体名称
    /// </summary>
    public string childname;
    /// <summary>
    /// lightMap索引
    /// </summary>
    public int lightMapIndex;
    /// <summary>
    /// 偏移/平铺参数
    /// </summary>
    public Vector4 lightmapTillingOffset;

    /// <summary>
    /// The parameterless constructor is protected; code outside the class creates entries through
    /// the three-argument one.
    /// </summary>
    protected BakedLightInfo() { }
    public BakedLightInfo(string _childname, int _lightMapIndex, Vector4 _lightmapTillingOffset)
    {
        childname = _childname;
        lightMapIndex = _lightMapIndex;
        lightmapTillingOffset = _lightmapTillingOffset;
    }
}

public class ScenePrefabs : MonoBehaviour {

    public static ScenePrefabs self;
    public string sceneRootName;
    public Transform rootTrans;

    /// <summary>
    /// Each entry pairs a child name with a lightmap index and a Vector4 scale-offset.
    /// </summary>
    public List<BakedLightInfo> lightInfos = new List<BakedLightInfo>();
    
    private void Awake()
    {
        // Each Awake overwrites the static reference, so with several instances the last one
        // awakened wins.
        self = this;
    }
}
