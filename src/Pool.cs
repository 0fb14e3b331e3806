/*
 * Object pool keyed by prefab name. Each Target holds instances of one prefab under its own child
 * container of the pool. SetSpawn hands out an inactive instance, places and parents it, and shows
 * it; a Target is created on first use of an unknown prefab. Instances carry a PoolSign that
 * records their container, so the static SetRecycleOrDestroy can re-parent and deactivate them,
 * while objects without one are destroyed. Inactive means free: anything active in the hierarchy
 * counts as in use.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
    [System.NonSerialized]
    public Transform myTF;
    /// <summary>
    /// Set in Awake when the pool has a RectTransform. It is passed on as isRTF, and SetParent gets
    /// worldPositionStays = !isRTF, so UI pools keep local coordinates and other pools keep world
    /// placement.
    /// </summary>
    bool isRectTransform;//如果为true通过spawnParent创建（RectTransform），如果为false通过SetParent创建Transform
    public bool isDontDestroyOnLoad;
    public float preSpawnDelaytime;
    public int preSpawnNumWithFrame = 1;
    [Serializable]
    public class Target
    {
        public GameObject Obj;
        public int preSpawnNum;
        internal Transform spawnParentTF;
        internal List<GameObject> spawnObjs = new List<GameObject>();
        int curI;
        int startI;
        /// <summary>
        /// Creates one instance, tags it with PoolSign, names it with its list index, parents it
        /// under the container and leaves it inactive. With isPreLoad set, it is activated once
        /// first so its enable-time code runs before it is stored.
        /// </summary>
        public void SetAddObj(bool isRTF, bool isPreLoad = false)
        {
            GameObject temp = GameObject.Instantiate(Obj);
            PoolSign tempPoolSign = temp.AddComponent<PoolSign>();
            tempPoolSign.spawnParentTF = spawnParentTF;

            temp.name += spawnObjs.Count.ToString();
            temp.transform.SetParent(spawnParentTF, !isRTF);
            if (isPreLoad)
            {
                temp.SetActive(true);
            }
            temp.SetActive(false);
            spawnObjs.Add(temp);
        }
        /// <summary>
        /// Replaces a destroyed entry in place with a fresh inactive instance, keeping every index
        /// stable.
        /// </summary>
        GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
            GameObject temp = GameObject.Instantiate(Obj);
            PoolSign tempPoolSign = temp.AddComponent<PoolSign>();
            tempPoolSign.spawnParentTF = spawnParentTF;

            temp.name += SpawnObjsI.ToString();
            temp.transform.SetParent(spawnParentTF, !isRTF);

            temp.SetActive(false);
            spawnObjs[SpawnObjsI] = temp;
            return spawnObjs[SpawnObjsI];
        }
        /// <summary>
        /// A null parentTF puts the instance back under its container. With isAutoShow false the
        /// instance is returned still inactive, so later calls still see it as free until it is
        /// shown.
        /// </summary>
        public GameObject SetSpawn(Vector3 position, Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow)
        {
            Transform temp = SetFindHideObj(isRTF).transform;
            temp.position = position;
            temp.rotation = rotation;
            if (parentTF == null)
            {
                if (temp.parent != spawnParentTF)
                    temp.SetParent(spawnParentTF, !isRTF);
            }
            else
            {
                temp.SetParent(parentTF, !isRTF);
            }
            if (isAutoShow)
            {
                temp.gameObject.SetActive(true);
            }
            return temp.gameObject;
        }

        /// <summary>
        /// Round-robin search from curI, the slot after the last one handed out: it scans to the
        /// end, then wraps from 0 up to the starting slot. Null entries are rebuilt and returned.
        /// If nothing is free, a new instance is appended and curI resets to 0. For example, with 3
        /// slots, curI 2, slot 2 active and slot 0 free, it returns slot 0 and curI becomes 1.
        /// </summary>
        GameObject SetFindHideObj(bool isRTF)
        {
            startI = curI;
            while (curI < spawnObjs.Count)
            {
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            curI = 0;
            while (curI < startI)
            {
                // Stops the scan if startI lies past the end, which can happen after SetHideAll
                // shrinks the list.
                if (curI >= spawnObjs.Count)
                {
                    break;
                }
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            SetAddObj(isRTF);
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }
    public List<Target> targets;
    #region Pool实例后会用到的东西
    /// <summary>
    /// Maps prefab name to index in targets. Lookups use only the name, so prefabs with equal names
    /// share one Target.
    /// </summary>
    Dictionary<string, int> targetDic = new Dictionary<string, int>();

    int curPreSpawnNumWithFrame = 0;//每帧创建的数量
    int curPreSpawnTargetsI = 0;//当前提前创建的Target 的下标；
    bool isPreSpawn = false;
    #endregion

    #region Pool功能
    [NonSerialized]
    public MoveWithPlatform move;
    #endregion
    void Awake()
    {
        myTF = transform;
        if (GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }
        for (int i = 0; i < targets.Count; i++)
        {
            targetDic.Add(targets[i].Obj.name, i);
            if (isRectTransform)
            {
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).AddComponent<RectTransform>().transform;
            }
            else
            {
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).transform;
            }
            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
        move = GetComponent<MoveWithPlatform>();

    }
    void Start()
    {
        if (isDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }

        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }

    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (curPreSpawnTargetsI < targets.Count)
        {
        }
    }

    void Update()
    {
        // Spreads pre-spawning over frames. Each frame spends up to preSpawnNumWithFrame steps,
        // filling targets in order up to their preSpawnNum, and a step that only moves on to the
        // next target also uses one step. With a budget of 2 and target 0 one short, it adds one
        // instance and then advances to target 1.
        if (isPreSpawn && targets.Count > 0)
        {
            curPreSpawnNumWithFrame = 0;
            while (curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform, isPreSpawn);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    if (curPreSpawnTargetsI >= targets.Count)
                    {
                        isPreSpawn = false;
                        return;
                    }
                }
                curPreSpawnNumWithFrame++;
            }
            
        }
    }

    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int tempTargetI;
        if (targetDic.TryGetValue(obj.name, out tempTargetI))
        {
            var tempObj = targets[tempTargetI].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
            return tempObj;
        }
        else
        {
            // Registers an unseen prefab as a new Target at the end of targets, builds its
            // container and one instance, then spawns from it.
            int TempI = targetDic.Count;
            targetDic.Add(obj.name, TempI);
            Target temp = new Target();
            temp.Obj = obj;
            if (isRectTransform)
            {
                temp.spawnParentTF = new GameObject(temp.Obj.name).AddComponent<RectTransform>().transform;
            }
            else
            {
                temp.spawnParentTF = new GameObject(temp.Obj.name).transform;
            }
            temp.spawnParentTF.SetParent(myTF, !isRectTransform);
            temp.SetAddObj(isRectTransform);
            targets.Add(temp);
            var tempobj = targets[TempI].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
            return tempobj;
        }
    }
    /// <summary>
    /// 隐藏池子管理的所有子对象
    /// </summary>
    public void SetHideAll()
    {
        // Deactivates every in-use instance and drops destroyed entries. j steps back after
        // RemoveAt so the next entry is not skipped.
        for (int i = 0; i < targets.Count; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeInHierarchy)
                    {
                        targets[i].spawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    /// <summary>
    /// 提供静态方法，移除obj直接调用
    /// </summary>
    /// <param name="obj"></param>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        // Only objects carrying PoolSign are kept: they go back under their container and become
        // free by being deactivated.
        PoolSign temp = obj.GetComponent<PoolSign>();
        if (temp != null)
        {
            if (obj.transform.parent != temp.spawnParentTF)
                obj.transform.SetParent(temp.spawnParentTF);
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }

    }

    /// <summary>
    /// 回收到spawnParent
    /// </summary>
    /// <param name="obj"></param>
    public static void SetReturn(GameObject obj)
    {
        // Only re-parents, so the object stays active and still counts as in use.
        PoolSign temp = obj.GetComponent<PoolSign>();
        if (temp != null)
        {
            if (obj.transform.parent != temp.spawnParentTF)
                obj.transform.SetParent(temp.spawnParentTF);
        }
    }
}
