/*
 * Holds a path's control transforms and sampled points, and moves a transform along those points;
 * subclasses fill realPoints, for example from the three points GetThreePoint returns.
 */
using DG.Tweening;
using UnityEngine;

public class BezierPathBase : MonoBehaviour {
    [Header("用于计算贝塞尔曲线的点")]
    public Transform[] pathPointTFs = new Transform[0];   
    [System.NonSerialized]
    public Vector3[] realPoints = new Vector3[11];
    public float speed;
    public Ease ease = Ease.Linear;    
    protected Vector3[] threePoints = new Vector3[3];


    public Tween SetPathMove(Transform moveTF)
    {
        TweenParams param = new TweenParams();
        // Speed-based, so speed is in units per second and the tween's duration follows the path
        // length.
        param.SetSpeedBased(true);
        Tween tween = moveTF.DOPath(realPoints, speed, PathType.CatmullRom, PathMode.Full3D, 10).SetAs(param).SetEase(ease).SetOptions(false);
        WDebug.WLog("玩家贝塞尔曲线移动");

        return tween;
    }
    /// <summary>
    /// 对于两点的线段 取得三点
    /// </summary>
    /// <param name="points">play位置</param>
    /// <returns>三个值</returns>
    protected Vector3[] GetThreePoint(Transform[] points)
    {
        Vector3[] myposV3 = new Vector3[3];
        myposV3[0] = points[0].position;
        // With only two points, the middle control point is their midpoint; (0,0,0) and (4,0,2)
        // give (2,0,1), so the curve is a straight line. With fewer than two points this throws.
        if (points.Length > 2)
        {
            myposV3[1] = points[1].position;
            myposV3[2] = points[2].position;
        }
        else
        {
            myposV3[2] = points[1].position;
            myposV3[1] = (myposV3[0] + myposV3[2]) / 2;
        }
        return myposV3;
    }
}
