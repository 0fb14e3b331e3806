/*
 * Copies an object's world transform and every child renderer's lightmap index and scale-offset
 * into a RecordData, and writes them back. Renderers pair by their GetComponentsInChildren order,
 * so restoring needs the same hierarchy and renderer order as when saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordUtil {

    /// <summary>
    /// Position and rotation are world-space, while scale is local.
    /// </summary>
    public static RecordData Serialized(Transform trans, int prefabId)
    {
        RecordData info = new RecordData();
        info.prefabId = prefabId;
        info.position = trans.position;
        info.rotation = trans.rotation;
        info.localScale = trans.localScale;

        info.childData = new List<RecordDataChild>();
        Renderer[] renders = trans.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renders.Length; i++)
        {
            info.childData.Add(SerializedChild(renders[i]));
        }

        return info;
    }

    static RecordDataChild SerializedChild(Renderer render)
    {
        RecordDataChild childdata = new RecordDataChild();
        childdata.lightmap = new MyLightmapData();
        childdata.lightmap.lightmapIndex = render.lightmapIndex;
        childdata.lightmap.lightmapTilingOffset = render.lightmapScaleOffset;

        return childdata;
    }

    /// <summary>
    /// With isNeedPos false the transform stays put and only lightmap values are restored.
    /// </summary>
    public static void Deserialize(Transform trans, RecordData info, bool isNeedPos = true)
    {
        if (isNeedPos)
        {
            trans.position = info.position;
            trans.rotation = info.rotation;
            trans.localScale = info.localScale;
        }

        Renderer[] renders = trans.GetComponentsInChildren<Renderer>();
        // Needs childData to have at least as many entries as there are renderers; an extra
        // renderer overruns the list and throws.
        for (int i = 0; i < renders.Length; i++)
        {
            DeserializeChild(renders[i], info.childData[i]);
        }
    }

    static void DeserializeChild(Renderer render, RecordDataChild info)
    {
        render.lightmapIndex = info.lightmap.lightmapIndex;
        render.lightmapScaleOffset = info.lightmap.lightmapTilingOffset;
    }
}
