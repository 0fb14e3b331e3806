/*
 * Moves this object's RecordInfo children into recordDataList and rebuilds them from prefabs.
 * SerializeObjects fills the list and destroys the children. At Awake a coroutine rebuilds one
 * prefab id per frame and removes entries as it goes, so GetRemainCount falls to zero when loading
 * ends. DeserializeObjects and DeserializeObjectsAndUseCombineMeshes rebuild in a single call
 * instead. Prefab paths come from DoRecordConfig by id and are loaded through Resources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 把物体列表序列化
/// </summary>
public class DoRecord : MonoBehaviour
{
    public static DoRecord Instance = null;
    /// <summary>
    /// The loaders remove entries as they instantiate them, so the count that is left is the
    /// progress that GetRemainCount reports.
    /// </summary>
    public List<RecordData> recordDataList = new List<RecordData>();

    void Awake()
    {
        Instance = this;
        StartCoroutine(LoadByStep());
    }

    IEnumerator LoadByStep()
    {
        // Each pass handles every entry that shares the first entry's prefab id, then waits one
        // frame. The first entry always matches itself and is removed, so the loop ends. Example:
        // ids 5, 7, 5 become 7 after the first frame and empty after the second.
        while (recordDataList.Count > 0)
        {
            InstantiatePrefab(recordDataList[0].prefabId);
            yield return null;
        }
    }

    /// <summary>
    /// 获取剩余物体数量
    /// </summary>
    /// <returns></returns>
    public int GetRemainCount()
    {
        return (null == recordDataList) ? 0 : recordDataList.Count;
    }

    void InstantiatePrefab(int prefabId)
    {
        Debug.Log("初始化预加载预制体");
        // Walks backward so that RemoveAt(i) never shifts an index still to be visited.
        for (int i = recordDataList.Count - 1; i >= 0; i--)
        {
            RecordData data = recordDataList[i];
            if (prefabId != data.prefabId)
            {
                continue;
            }

            string prefabPath = DoRecordConfig.getInstance().GetPrefabName(data.prefabId);
            // An id without a path is logged and dropped, so a bad id cannot keep the loading loop
            // from ending.
            if (prefabPath == string.Empty)
            {
                Debug.LogError(string.Format("___error prefabId = {0}", data.prefabId));
                recordDataList.RemoveAt(i);
                continue;
            }

			GameObject go = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
            go.transform.parent = transform;
            go.gameObject.SetActive(true);

            RecordInfo info = go.GetComponent<RecordInfo>();
            // Passes true as the third argument, where DeserializeObjects passes false.
            info.Deserialize(data, true, true);

            recordDataList.RemoveAt(i);
        }
    }

    /// <summary>
    /// 序列化
    /// </summary>
    [ContextMenu ("SerializeObjects")]
    public void SerializeObjects()
    {
        Debug.Log("序列化预加载场景");
        // Without the includeInactive flag, inactive children are not collected and stay in place.
        RecordInfo[] recordInfos = GetComponentsInChildren<RecordInfo>();
        if (recordInfos == null || recordInfos.Length <= 0)
        {
            return;
        }

        // Goes from last to first, so entries are appended in reverse hierarchy order after
        // anything already in the list. Each source object is removed at once.
        for (int i = recordInfos.Length - 1; i >= 0; i--)
        {
            recordDataList.Add(recordInfos[i].Serialized());
            DestroyImmediate(recordInfos[i].gameObject);
        }
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    [ContextMenu("DeserializeObjects")]
    public void DeserializeObjects()
    {
        Debug.Log("反序列化预加载");
        if (null == recordDataList || recordDataList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < recordDataList.Count; i++)
        {
            string prefabPath = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);
            // Entries without a path are skipped here, but the Clear below still discards them.
            if (prefabPath == string.Empty)
            {
                Debug.Log("预制体路径为空" + recordDataList[i].prefabId);
                continue;
            }
            Debug.Log("预加载预制体路径" + prefabPath);
            GameObject go = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
            go.transform.parent = transform;
            go.gameObject.SetActive(true);

            RecordInfo info = go.GetComponent<RecordInfo>();
            info.Deserialize(recordDataList[i], true, false);
        }
        recordDataList.Clear();
    }

    void DeserializeObjectsAndUseCombineMeshes()
    {
        if (null == recordDataList || recordDataList.Count <= 0)
        {
            return;
        }
        Dictionary<string, GameObject> combineCount = new Dictionary<string, GameObject>();
        // Walks backward so that RemoveAt(i) keeps unvisited indices valid. Entries whose path is
        // empty are skipped and stay in the list.
        for (int i = recordDataList.Count - 1; i >= 0; i--)
        {
            string prefabPath = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);
            if (prefabPath == string.Empty)
            {
                continue;
            }
			GameObject go = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
            go.gameObject.SetActive(true);
            RecordInfo info = go.GetComponent<RecordInfo>();
            info.Deserialize(recordDataList[i], true, false);
            recordDataList.RemoveAt(i);

            MeshRenderer mr = go.GetComponent<MeshRenderer>();
            // Objects with children or with more than one material go straight under this object.
            // Only childless, single-material clones are grouped by prefab path.
            if (go.transform.childCount > 0 || mr.materials.Length > 1)
            {
                go.transform.parent = transform;
            }
            else
            {
                GameObject parent = null;
                combineCount.TryGetValue(prefabPath,out parent);
                if (null == parent)
                {
                    parent = new GameObject();
                    parent.name = "combineMeshes_"+go.name;
                    CombineMeshes cm = parent.AddComponent<CombineMeshes>();
                    parent.transform.parent = transform;
                    parent.transform.localPosition = Vector3.zero;
                    parent.transform.localScale = Vector3.one;
                    
                    combineCount.Add(prefabPath, parent);
                }
                go.transform.parent = parent.transform;
            }
        }
        // Combining runs only after every clone is parented, so each group has its full set of
        // children.
        foreach (GameObject go in combineCount.Values)
        {
            CombineMeshes cm = go.GetComponent<CombineMeshes>();
            cm.GetChildMaterial();
            cm.Combine();
        }
    }

    /// <summary>
    /// 打印使用到的Prefab ID
    /// </summary>
    public void OutObjectsId()
    {
        // Inactive children are included. Ids are logged once each, in ascending order, so 9, 3, 9
        // prints 3 and then 9.
        RecordInfo[] recordInfos = GetComponentsInChildren<RecordInfo>(true);
        List<int> prefabIdList = new List<int>();
        foreach (var item in recordInfos)
        {
            if (!prefabIdList.Contains(item.prefabId))
            {
                prefabIdList.Add(item.prefabId);
            }
        }
        prefabIdList.Sort((x, y) => { return x.CompareTo(y);});
        foreach (var item in prefabIdList)
        {
            Debug.Log(item);
        }
    }

    public void PreViewObj()
    {
        RecordInfo[] recordInfos = GetComponentsInChildren<RecordInfo>(true);
        for (int i = 0; i < recordInfos.Length; i++)
        {
            WDebug.WLog("yuzhi ",i);
        }
    }

    /// <summary>
    /// 根据预制体ID查寻
    /// </summary>
    /// <returns>The record data by prefab.</returns>
    /// <param name="prefabID">Prefab I.</param>
    public RecordData GetRecordDataByPrefabID(int prefabID)
    {
        
        return null;
    }
}
