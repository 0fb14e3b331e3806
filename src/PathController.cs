/*
 * Drives an object along a path built from the child transforms of SplineRoot by loading them,
 * with times and rotations, into the PathInterpolator on the same object. Awake caches the point
 * transforms and then deactivates SplineRoot. SetTargetParent and the callback setters pass
 * settings on to the interpolator, and SetStartPathMove rebuilds the point list and starts it. In
 * the editor, OnDrawGizmos builds the same interpolation from the current points and draws it as
 * 100 line segments. PathPointItem and ChangeAnimaType hold per-point settings that are handed to
 * the interpolator with each point.
 */
using UnityEngine;
using System.Collections.Generic;
[AddComponentMenu("Splines/Path Controller")]
[RequireComponent(typeof(PathInterpolator))]
public class PathController : MonoBehaviour
{
	public GameObject SplineRoot; // The root transform of all spline points (endpoints and control points)
    public PathEnum pathEnum;
	/// <summary>
	/// The speed at which the object will follow the path.
	/// </summary>
	public float Speed=5f;

	/// <summary>
	/// Not serialized, so it stays 10 unless code changes it. It is the total path time split
	/// across the points and the time range the gizmo samples.
	/// </summary>
	[System.NonSerialized]
	public float Duration=10f;


	/// <summary>
	/// Indicates that this spline should end where it starts to create a loop.
	/// </summary>
	public bool AutoClose = true;

    private bool HideOnExecute = true; // Disables all spline transforms while running

    [System.NonSerialized]
    public Transform myTF;
    [System.NonSerialized]
    public bool BeMoveTime=false;//仅开启时执行路径
    public eWrapMode WrapMode;//仅开启，显示状态
    private Transform parentTargetTF=null;
    private PathInterpolator mSplineInterp;
	void Awake() 
	{
        myTF = transform;
        mSplineInterp = GetComponent(typeof(PathInterpolator)) as PathInterpolator;
        // The points are read before SplineRoot is deactivated, because GetComponentsInChildren
        // skips inactive objects by default and would not find them afterwards.
        mTransforms = GetTransforms();
        if (HideOnExecute) 
		{
            DisableTransforms();
        }
    }
	private bool SetupSplinePath=false;//是否已经设置过路径
    void OnDrawGizmos()//绘制辅助线和点
    {
        // Runs only outside play mode and needs at least two points.
        if (!Application.isPlaying)
        {
            Transform[] mTransforms1 = GetTransforms();
            if (mTransforms1.Length < 2)
            {
                return;
            }
            PathInterpolator mSplineInterp1 = GetComponent<PathInterpolator>();
            SetupSplineInterpolator(mSplineInterp1, mTransforms1);
			mSplineInterp1.StartInterpolation(null, false, WrapMode,BeMoveTime,Speed,parentTargetTF);
            Vector3 preHpos = mTransforms1[0].position;
            for (int i = 1; i <= 100; ++i)//精准度为100
            {

                // These are times, not fractions: with Duration 10, i = 1..100 gives times 0.1 to
                // 10.
                float percent = i * Duration / 100;

                Vector3 pos = mSplineInterp1.GetHermiteAtTime(percent);
                WDebug.WLog("当前辅助点位置",pos);
                // Doubled segment length is used as the red channel, so segments 0.5 units or
                // longer draw full red and shorter ones draw darker.
                float magnitude = (pos - preHpos).magnitude*2;
                Gizmos.color = new Color(magnitude, 0, 0, 1);
                Gizmos.DrawLine(preHpos, pos);

                preHpos = pos;
            }           
        }
    }

	/// <summary>
	/// BeRotationTargetPath is read only when SetupSplineInterpolator runs, so calling this before
	/// SetStartPathMove decides how point rotations are built.
	/// </summary>
	public void SetTargetParent(Transform parentT,bool beTargerPath)
	{
        parentTargetTF = parentT;
        BeRotationTargetPath = beTargerPath;
        mSplineInterp.SetTargetParent(parentTargetTF);
	}
	void SetupSplineInterpolator(PathInterpolator interp, Transform[] trans)
	{
        interp.Reset();
        interp.SetPathEnum(pathEnum);
		// Time step per point. With Duration 10 and 5 points, AutoClose gives 2, with points at 0,
		// 2, 4, 6 and 8 and the closing segment ending at 10. Otherwise the step is 2.5, with
		// points at 0 to 10.
		float durationT=AutoClose?Duration/(trans.Length):Duration/(trans.Length-1);
        int i = 0;
        for (; i < trans.Length; ++i)
        {
            if (i == 0)
            {
                // Moves this object onto the first point, so motion starts from there.
                transform.position = trans[i].position;
            }
           PathPointItem pi = trans[i].GetComponent<PathPointItem>();
            if (!BeRotationTargetPath)//对象不绑定路径 且朝向是自身方向
                interp.AddPoint(trans[i].position, trans[i].rotation, durationT * i, new Vector2(0, 1), pi);
            else
            {
                
                // Each point faces the next one. The last point faces back to the first when the
                // path closes, and otherwise keeps its own rotation.
                Quaternion pQ;
                if (i != trans.Length - 1)
                {
                    pQ = Quaternion.LookRotation(trans[i + 1].position - trans[i].position, trans[i].up);
                }
                else
                    if (AutoClose) pQ = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
                    else pQ = trans[i].rotation;
                interp.AddPoint(trans[i].position, pQ, durationT * i, new Vector2(0, 1), pi);
            }
        }
        if (AutoClose)
        {
            // i equals the point count here, so the closing time comes out as Duration.
            interp.SetAutoCloseMode(durationT * i);
        }
	}
	private Transform[] mTransforms;//路径包含各路径点的transform信息
	Transform[] GetTransforms()
	{
		if (SplineRoot != null)
		{//得到路径根节点下每一个点，数组，成员为各路径节点transform
			// Collects every descendant, not only direct children, in hierarchy order, plus the
			// root itself, which is removed next.
			List<Transform> myChildTfs=new List<Transform>(SplineRoot.GetComponentsInChildren<Transform>());
            myChildTfs.Remove(SplineRoot.transform);
            return myChildTfs.ToArray();
        }
        return null;
	}
	void DisableTransforms()
	{
		if (SplineRoot != null)
		    SplineRoot.SetActive(false);
	}
    [System.NonSerialized]
    public bool BeRotationTargetPath;//是否绑定路径朝向
	void FollowSpline()
	{
		if(mTransforms.Length > 0)
		{
			// Rebuilds the interpolator from the cached points on each call, so starting again
			// begins from the first point.
			SetupSplineInterpolator(mSplineInterp,mTransforms);
			mSplineInterp.StartInterpolation(null,BeRotationTargetPath,WrapMode,BeMoveTime,Speed,parentTargetTF);
		}
	}
	public void SetStartPathMove()
    {
        FollowSpline();
    }
	public void SetStop(bool stop)
    {
        mSplineInterp.SetStop(stop);
    }
    public void SetOnEndCallback(OnEndCallback back)
	{
		mSplineInterp.SetOnEndCallback (back);
	}
    public void SetOnPointCallBack(OnPointCallback back)
    {
        mSplineInterp.SetOnPointCallBack(back);
    }
}
[System.Serializable]
public class ChangeAnimaType
{
    public ObjectBase.StateEnum enemyState;
    public ObjectBase.StateEnum bossState;
    [KV.VisibilityWithEnum("bossState",true,(int)ObjectBase.StateEnum.UnNormalUnder, (int)ObjectBase.StateEnum.UnNormalRight, (int)ObjectBase.StateEnum.UnNormalLeft)]
    public int index;
}
public class PathPointItem : MonoBehaviour
{ //路径描述.
    public StopTimeType stopTimeT = StopTimeType.无;
    [KV.VisibilityWithEnum("stopTimeT", true, (int)StopTimeType.到达该点后停留一下)]
    public float StopTime;
    public bool BeChangeSpeed = false;
    [KV.VisibilityWithBool("BeChangeSpeed",true)]
    public float Speed = 0;
    public bool BeASpeed = false;
    [KV.VisibilityWithBool("BeASpeed",true)]
    public float ASpeed = 0;
    [KV.VisibilityWithBool("BeASpeed", true)]
    public float ASpeedTime = 0;
    public bool BeChangeAni = false;
	[KV.VisibilityWithBool("BeChangeAni",true)]
    public ChangeAnimaType changeAnimaType;
    public bool BeSpecialDialogAni=false;
    //关卡9代码添加
    public bool BeTracker = false;
    [KV.VisibilityWithBool("BeTracker", true)]
    public MovePathInformation pathTracker = MovePathInformation.无; 

}
