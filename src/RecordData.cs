/*
 * Serializable records that save an object's transform, prefab id and per-renderer lightmap index
 * and tiling offset.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MyLightmapData
{
    public Vector4 lightmapTilingOffset;
    public int lightmapIndex;
}

[System.Serializable]
public class RecordData 
{
    public int prefabId;
    public Vector3 position;
    public Vector3 localScale;
    public Quaternion rotation;
    public List<RecordDataChild> childData;
}
