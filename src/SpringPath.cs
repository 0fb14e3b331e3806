/*
 * Path for springs: Awake derives three curve control points from the markers and samples them
 * into the 11 realPoints.
 */
using UnityEngine;

/// <summary>
/// 弹簧路标
/// </summary>
public class SpringPath : BezierPathBase
{
    [System.NonSerialized]
    public Transform thisTF;
    public bool isReadyStart;

    void Awake()
    {
        thisTF = transform;

        //找到贝塞尔曲线上需要的三个点
        threePoints = GetThreePoint(pathPointTFs);

        //获取使用的几个点
        realPoints = MyBezier.GetBezier(threePoints);
    }
}
