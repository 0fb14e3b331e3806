/*
 * Carries a prefab id and baked lightmap data on a scene object. CopyLight snapshots each
 * lightmapped MeshRenderer's index and scale-offset, storing lightmaps in a local list of unique
 * textures. On Awake, SetLightInfo maps those local indices onto the scene's
 * LightmapSettings.lightmaps, appending textures the scene lacks, and applies them. Serialized and
 * Deserialize hand off to RecordUtil.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordInfo : MonoBehaviour {
    public int prefabId;

    [HideInInspector]
    public bool isInViewRect;

    [System.Serializable]
    public struct RendererInfo
    {
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [Header("光照信息")]
    public RendererInfo[] m_RendererInfo;
    [Header("光照贴图")]
    public Texture2D[] m_Lightmaps;

    /// <summary>
    /// Runs with isPreview false, so an object without copied data skips without logging.
    /// </summary>
    private void Awake()
    {
        SetLightInfo(false);
    }

    public RecordData Serialized()
    {
        WDebug.WLog("分解");
        return RecordUtil.Serialized(this.transform,prefabId);
    }

    /// <summary>
    /// With isRunningMode true the lightmap snapshot is left as stored instead of being rebuilt
    /// from the restored renderers.
    /// </summary>
    public void Deserialize(RecordData info, bool isNeedPos = true, bool isRunningMode = false)
    {
        WDebug.WLog("还原");
        RecordUtil.Deserialize(this.transform, info, isNeedPos);

        if (!isRunningMode)
        {
            CopyLight();
        }
    }

    public void CopyLight()
    {
        GameObject go = this.gameObject;

        List<RendererInfo> rendererInfos = new List<RendererInfo>();
        List<Texture2D> lightmaps = new List<Texture2D>();

        GenerateLightmapInfo(go, rendererInfos, lightmaps);

        m_RendererInfo = rendererInfos.ToArray();
        m_Lightmaps = lightmaps.ToArray();      
    }

    public void PreviewLightinfo()
    {
        SetLightInfo(true);
    }

    void SetLightInfo(bool isPreview = false)
    {
        if (m_RendererInfo == null || m_RendererInfo.Length == 0)
        {
            if (isPreview)
            {
                Debug.LogError("当前光照信息为空请先进行复制操作,Name："+this.gameObject.name);
            }
            return;
        }
          
        LightmapData[] sceneLightmaps = LightmapSettings.lightmaps;
        List<LightmapData> combined = new List<LightmapData>(sceneLightmaps);
        // Works on a clone so remapping to scene indices leaves the stored local indices unchanged
        // for the next call.
        RendererInfo[] infos = (RendererInfo[])m_RendererInfo.Clone();
        for (int i = 0; i < infos.Length; i++)
        {
            Texture2D lightmap = m_Lightmaps[infos[i].lightmapIndex];
            // Matches by texture reference. Example: the scene holds [X, A] and m_Lightmaps holds
            // [A, B]; A maps to 1, B is appended and maps to 2.
            int sceneIndex = combined.FindIndex(d => d != null && d.lightmapColor == lightmap);
            if (sceneIndex == -1)
            {
                sceneIndex = combined.Count;
                LightmapData data = new LightmapData();
                data.lightmapColor = lightmap;
                combined.Add(data);
            }
            infos[i].lightmapIndex = sceneIndex;
        }
        // The scene array is only reassigned when textures were appended.
        if (combined.Count != sceneLightmaps.Length)
        {
            LightmapSettings.lightmaps = combined.ToArray();
        }

        ApplyRendererInfo(infos);
    }

    /// <summary>
    /// lightmapOffsetIndex is never used. The index is applied as-is; SetLightInfo has already
    /// mapped each stored index to the scene's lightmap array.
    /// </summary>
    static void ApplyRendererInfo(RendererInfo[] infos, int lightmapOffsetIndex = 0)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            var info = infos[i];
            info.renderer.lightmapIndex = info.lightmapIndex;
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
        }
    }

    /// <summary>
    /// Renderers with lightmapIndex -1 are skipped. Each new texture gets the next local slot:
    /// renderers on scene lightmaps 4, 4, 7 get local indices 0, 0, 1.
    /// </summary>
    static void GenerateLightmapInfo(GameObject root, List<RendererInfo> rendererInfos, List<Texture2D> lightmaps)
    {    
        MeshRenderer[] rendersState = root.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < rendersState.Length; i++)
        {
            MeshRenderer renderer = rendersState[i];

            if(renderer.lightmapIndex != -1)
            {
                RendererInfo info = new RendererInfo();
                info.renderer = renderer;
                info.lightmapOffsetScale = renderer.lightmapScaleOffset;

                Texture2D lightmap = LightmapSettings.lightmaps[renderer.lightmapIndex].lightmapColor;

                info.lightmapIndex = lightmaps.IndexOf(lightmap);
                if (info.lightmapIndex == -1)
                {
                    info.lightmapIndex = lightmaps.Count;
                    lightmaps.Add(lightmap);
                }

                rendererInfos.Add(info);
            }
        }
    }
}
