/*
 * Builds a list of world positions, pointPath, from the pathPointList transforms and offers
 * queries for walking along it. At Start, when there are three or more points, the positions are
 * either used as they are or sampled into one Bezier curve of pathPrecision points, which can be
 * extended by one point along a chosen axis. The add and remove methods edit the child point
 * objects and a sibling SpeedSplitParent holder, and keep pathPointList and speedSplitPoint in
 * step with them. GetChangeDirectionPoint and GetNextPosX read indices into pointPath, so they
 * rely on Start having filled it.
 */
using UnityEngine;
using System.Collections.Generic;
public class WalkPathControl : MonoBehaviour {
    [CNName("路径形式")]
    public WalkPathType walkPathType;//路径形式
    [KV.VisibilityWithEnum("walkPathType", true, (int)WalkPathType.贝塞尔路径)]
    public int pathPrecision;//路径精度
    [CNName("路径同步轴")]
    public SyncAxis syncAxis;
    [Space(3f)]
    [CNName("添加速度分割点位置(不可超过pathPrecision值)")]
    public int speedSplitIndex = 0;
    [CNName("是否隐藏当前路径")]
    public bool isHideThisPath = false;
    [Header("路径点列表")]
    public List<Transform> pathPointList = new List<Transform>();
    [Header("速度分割点")]
    public List<SpeedSplit> speedSplitPoint = new List<SpeedSplit>();
    [System.NonSerialized]
    public Vector3[] pointPath = new Vector3[0];//路径点
    Vector3[] pathPoint = new Vector3[0];
    void Start()
    {
        InitBeiSaiEr();
    }
    void Update()
    {

    }
    //添加路径点
    public void AddPathPoint()
    {
        GameObject newPoint = new GameObject();
        newPoint.transform.SetParent(this.transform);
        // The new object is already a child at this point, so the first point is named Point1.
        newPoint.name = "Point" + (base.transform.childCount);
        WDebug.WLog(this.transform.childCount);
        if (base.transform.childCount >= 2)
        {
            WDebug.WLog(this.transform.GetChild(this.transform.childCount - 2).name, this.transform.GetChild(this.transform.childCount - 2).localPosition);
        }
        // The first point sits at the local origin. Each later one is placed 4 units along local x
        // from the child before it.
        newPoint.transform.localPosition = base.transform.childCount == 1 ? Vector3.zero : this.transform.GetChild(this.transform.childCount - 2).localPosition + new Vector3(4, 0, 0);
        newPoint.transform.localScale = Vector3.one;
        pathPointList.Add(newPoint.transform);
    }
    //移除路径点
    public void RemovePatnPoint() { 
        // Drops the last list entry and destroys the last child, which match as long as points
        // were made through AddPathPoint.
        if (base.transform.childCount != 0)
        {
            pathPointList.Remove(pathPointList[pathPointList.Count-1]);
            GameObject.DestroyImmediate(this.transform.GetChild(this.transform.childCount - 1).gameObject);
            return;
        }
        WDebug.WLog("当前没有路径点无法移除");
    }
    //添加速度分割点
    public void AddSpeedPoint()
    {
        if (pathPointList.Count>1)
        {
            // Split markers live under a SpeedSplitParent object that shares this object's parent
            // and is created on first use.
            Transform speedSplitRoot = this.transform.parent.Find("SpeedSplitParent");
            if (!speedSplitRoot)
            {
                GameObject speedSplitRootObj = new GameObject();
                speedSplitRootObj.transform.SetParent(this.transform.parent);
                speedSplitRootObj.name = "SpeedSplitParent";
                speedSplitRootObj.transform.localScale = Vector3.one;
                speedSplitRootObj.transform.localPosition = Vector3.zero;
                speedSplitRoot = speedSplitRootObj.transform;
            }
            SpeedSplit speedSplit = new SpeedSplit();
            GameObject newPoint = new GameObject();
            newPoint.transform.SetParent(speedSplitRoot);
            newPoint.name = "SpeedSplit" + speedSplitRoot.childCount;
            WDebug.WLog(speedSplitRoot.childCount);
            // The marker is placed on the sampled path, so speedSplitIndex must be below
            // pointPath's length, which is filled only after Start.
            newPoint.transform.position = pointPath[speedSplitIndex];
            newPoint.transform.localScale = Vector3.one;
            speedSplit.splitPoint = newPoint.transform;
            speedSplit.splitIndex = speedSplitIndex;
            speedSplit.splitSpeed = 0;
            speedSplitPoint.Add(speedSplit);
            return;
        }
        WDebug.WLog("没有点或只有一点无法添加速度分割点");
    }
    //移除速度分割点
    public void RemoveSpeedPoint()
    {
        if (speedSplitPoint.Count > 0)
        {
            Transform speedSplitRoot = this.transform.parent.Find("SpeedSplitParent");
            speedSplitPoint.Remove(speedSplitPoint[speedSplitPoint.Count - 1]);
            // Destroys the last marker under SpeedSplitParent, matching the list entry just
            // removed when markers were made through AddSpeedPoint.
            GameObject.DestroyImmediate(speedSplitRoot.GetChild(speedSplitRoot.childCount - 1).gameObject);
        }
        else
        {
            WDebug.WLog("没有速度分割点无法移除");
        }
    }
    //返回当前路径速度分割点速度值
    public float GetSplitSpeed(int curIndex)
    {
        // Returns the speed of the first entry whose index is not below curIndex. Past all
        // entries, the last entry's speed is used.
        for (int i = 0; i < speedSplitPoint.Count; i++)
        {
            if (curIndex <= speedSplitPoint[i].splitIndex)
            {
                return speedSplitPoint[i].splitSpeed;
            }
        }
        return speedSplitPoint.Count > 0 ? speedSplitPoint[speedSplitPoint.Count - 1].splitSpeed : 0;
    }
    //得到贝塞尔点集
    Vector3[] GetBeiSaiErPoint(Vector3[] pointList, int precision)
    {
        Vector3[] vector3s = new Vector3[precision];
        // Binomial coefficients for the Bernstein weights. Term j gets C(n-1,
        // j)·(1-t)^(n-1-j)·t^j.
        int[] chengShuZqi = GetYangHui(pointList.Length);
        int[] pow1 = new int[pointList.Length];
        int[] pow2 = new int[pointList.Length];
        for (int i = 0; i < pointList.Length; i++)
        {
            pow1[i] = pointList.Length - i - 1;
            pow2[i] = i;
        }
        for (int i = 0; i < precision; i++)
        {
            // t starts at 0 in steps of 1/precision and stops short of 1. With precision 4 it
            // takes 0, 0.25, 0.5 and 0.75, so the last control point itself is not sampled.
            float t = (float)i / (float)precision;
            for (int j = 0; j < pointList.Length; j++)
            {
                // vector3s starts zeroed, so each sample ends up as the weighted sum of all
                // control points.
                vector3s[i] += chengShuZqi[j] * Mathf.Pow(1 - t, pow1[j]) * Mathf.Pow(t, (float)pow2[j]) * pointList[j];
            }
        }
        if (syncAxis != SyncAxis.无)
        {
            // Adds one point past the end, giving precision + 1 entries.
            vector3s = SetPatnPoint(vector3s);
        }
        return vector3s;
    }
    //获取杨辉三角形数组
    int[] GetYangHui(int num=5)
    {
        // Builds row num-1 of Pascal's triangle in place. Each pass copies the first num-1 entries
        // and rebuilds entries 1..num-2 from neighbouring pairs. For num 4, [1,1,0,0] becomes
        // [1,2,1,1] and then [1,3,3,1]. num must be at least 2.
        int[] shuzu = new int[num];
        shuzu[0] =shuzu[1]= 1;
        for (int i = 3; i <= num; i++)
        {
            int[] yanghui1 = new int[num - 1];
            for (int j = 0; j < yanghui1.Length; j++)
            {
                yanghui1[j] = shuzu[j];
            }
            shuzu[0] = shuzu[num - 1] = 1;
            for (int k = 1; k < num-1; k++)
            {
                shuzu[k] = yanghui1[k -1] + yanghui1[k];
            }
        }
        return shuzu;
    }
    //设置延长路径点
   Vector3[] SetPatnPoint(Vector3[]poinPath)
    {
        List<Vector3> point = new List<Vector3>(poinPath);
        for (int i = 0; i <poinPath.Length; i++)
        {
            point[i] = poinPath[i];
        }
        Vector3 temXYZ = new Vector3();
        switch (syncAxis)
        {
            case SyncAxis.X负轴:
                temXYZ = new Vector3(-10, 0, 0);
                break;
            case SyncAxis.X正轴:
                temXYZ = new Vector3(10, 0, 0);
                break;
            case SyncAxis.Y负轴:
                temXYZ = new Vector3(0, -10, 0);
                break;
            case SyncAxis.Y正轴:
                temXYZ = new Vector3(0, 10, 0);
                break;
            case SyncAxis.Z负轴:
                temXYZ = new Vector3(0, 0, -10);
                break;
            case SyncAxis.Z正轴:
                temXYZ = new Vector3(0, 0, 10);
                break;
        }
        // The extra point is the last sample moved 10 units along the chosen axis. With Y正轴, a
        // last point of (1,2,3) gives (1,12,3).
        point.Add(poinPath[poinPath.Length - 1] + temXYZ);
        poinPath = point.ToArray();
        return poinPath;
    }
    //初始化贝塞尔曲线
    void InitBeiSaiEr()
    {
        // With fewer than three points, pointPath is left as it was.
        if (pathPointList.Count<3) return;
        Vector3[] pointList = new Vector3[pathPointList.Count];
        for (int i = 0; i < pointList.Length; i++)
        {
            pointList[i] = pathPointList[i].position;
        }
        if (walkPathType == WalkPathType.贝塞尔路径)
        {
            pointPath=GetBeiSaiErPoint(pointList, pathPrecision);
        }
        else
        {
            // This branch uses the raw positions and skips the syncAxis extension.
            pointPath = pointList;
        }
    }
    //转向点
    public int GetChangeDirectionPoint(float speed)
    {
        // speed is used as a distance. The method returns the first index at least that far from
        // point 0, or 1 if none is. For points spaced 1 apart and a speed of 2.5, it returns index
        // 3.
        for (int i = 0; i < pointPath.Length; i++)
        {
           if (Vector3.Distance(pointPath[i], pointPath[0]) >= speed)
            {
                return i;
            }
        }
        return 1;
    }
    //转向点
    public int GetChangeDirectionPoint(int curIndex,float speed)
    {
        // Same search measured from curIndex. It returns curIndex itself when no later point is
        // far enough.
        for (int i = curIndex; i < pointPath.Length; i++)
        {
            if (Vector3.Distance(pointPath[i], pointPath[curIndex]) >= speed)
            {
                return i;
            }
        }
        return curIndex;
    }
    //得到行走的下个点
    public int GetNextPosX(Transform targetT,int curIndex)
    {
        // Compares against the previous point, clamped to 0 when curIndex is 0. Only x is checked.
        int myIndex = curIndex - 1 < 0 ? 0 : curIndex - 1;
        bool b = targetT.position.x < pointPath[myIndex].x;
        if (b && curIndex < pointPath.Length - 1)
        {
            WDebug.WLog("超点位置:" + curIndex);
            curIndex++;
            // Advances one point per call until the target is no longer left of the previous
            // point, stopping at the last point.
            return GetNextPosX(targetT, curIndex);
        }
        else
        {
            return curIndex;
        }
        return curIndex;
    }
}
