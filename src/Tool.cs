/*
 * Static helpers shared across gameplay: cached per-frame time values, gaps between bodies with
 * radii, Transform position setters, delayed callbacks, timing loops, angle conversions, gizmo
 * path drawing and camera visibility checks. The time fields are plain statics written by
 * ToolUpdate each frame, so StartDelay's unscaled wait and anything reading them only advance
 * while that component runs. The camera checks read Camera.main and settings on Data.self.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class Tool
{
    /// <summary>
    /// Degrees-to-radians factor; GetRadianToAngle divides by it to convert back.
    /// </summary>
    private static float angleToRadianConstant = Mathf.Deg2Rad;

    #region Time
    /// <summary>
    /// 获取上一帧到当前的时间
    /// </summary>
    public static float deltaTime;
    /// <summary>
    /// 获取上一帧到当前的时间(不受TimeScale影响)
    /// </summary>
    public static float unscaledDeltaTime;
    /// <summary>
    /// 帧数
    /// </summary>
    public static float frameCount;
    /// <summary>
    /// 时间公式
    /// </summary>
    public static float time;
    /// <summary>
    /// 时间(不受TimeScale影响)
    /// </summary>
    public static float unscaledTime;
    /// <summary>
    /// 获取或设置应用内的时间比例
    /// </summary>
    public static float timeScale;
    #endregion

    #region BodyDistance
    /// <summary>
    /// 获取有体的两个目标的距离
    /// </summary>
    /// <param name="targetV3">目标实体位置</param>
    /// <param name="selfV3">自己实体位置</param>
    /// <param name="targetBodyRadius">目标实体半径</param>
    /// <param name="selfBodyRadius">自己实体半径</param>
    /// <returns>目标与自己的实体距离</returns>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3,
        float targetBodyRadius, float selfBodyRadius)
    {
        // Gap between two spheres' surfaces, negative when they overlap, e.g. centres 5 apart with
        // radii 2 and 1 give 2.
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
    }
    /// <summary>
    /// 获取有体的两个目标的距离
    /// </summary>
    /// <param name="targetV3">目标实体位置</param>
    /// <param name="selfV3">自己无体位置</param>
    /// <param name="targetBodyRadius">目标实体半径</param>
    /// <returns>目标与自己的实体距离</returns>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3,
        float targetBodyRadius)
    {
        // Gap from a point to a sphere's surface.
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }
    #endregion

    #region Transform｜设置位置
    /// <summary>
    /// 设置变换X轴位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="newX">X轴位置</param>
    public static void SetPositionX(this Transform t, float newX)
    {
        // Assigns a whole new vector because position returns a Vector3 copy that cannot be
        // changed field by field.
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }
    /// <summary>
    /// 设置变换Y轴位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="newY">Y轴位置</param>
    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }
    /// <summary>
    /// 设置变换Z轴位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="newZ">Z轴位置</param>
    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }
    /// <summary>
    /// 设置变换X轴局部位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="newX">X轴局部位置</param>
    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }
    /// <summary>
    /// 设置变换Y轴局部位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="newY">Y轴局部位置</param>
    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }
    /// <summary>
    /// 设置变换Z轴局部位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="newZ">Z轴局部位置</param>
    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// 设置延迟
    /// </summary>
    /// <param name="action">延迟处理</param>
    /// <param name="delayTime">延迟时间</param>
    /// <param name="isIgnoreTimeScale">是否忽略时间缩放</param>
    /// <returns></returns>
    public static Coroutine SetCoroutine(this MonoBehaviour m, Action action,float delayTime = 0.0f, bool isIgnoreTimeScale =false)
    {
        // The coroutine is owned by m, so disabling or destroying m cancels the pending action.
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }
    /// <summary>
    /// 设置携程
    /// </summary>
    /// <param name="iEnumerator">携程</param>
    /// <returns></returns>
    public static Coroutine SetCoroutine(this MonoBehaviour m, System.Collections.IEnumerator iEnumerator)
    {
        return m.StartCoroutine(iEnumerator);
    }
    /// <summary>
    /// 开始第三方携程做延时处理
    /// </summary>
    /// <param name="action">延时处理方法</param>
    /// <param name="delayTime">延时时间</param>
    /// <param name="isIgnoreTimeScale">是否忽略时间缩放 true为忽略 默认false</param>
    /// <returns></returns>
    private static IEnumerator StartDelay(Action action, float delayTime, bool isIgnoreTimeScale = false)
    {
        // Unscaled mode polls Tool.unscaledTime; e.g. delay 2 at unscaledTime 10 fires on the
        // first frame it reaches 12.
        if (isIgnoreTimeScale)
        {
            float tempTime = Tool.unscaledTime + delayTime;
            while (unscaledTime < tempTime)
            {
                yield return null;
            }
        }
        else
        {
            // Scaled mode uses WaitForSeconds, which stretches with the time scale; a zero or
            // negative delay still waits one frame.
            if (delayTime > 0)
            {
                yield return new WaitForSeconds(delayTime);
            }
            else
            {
                yield return null;
            }
        }
        // A null action just ends the coroutine after the wait.
        if (action != null)
            action();
    }
    /// <summary>
    /// 设置检测效率
    /// </summary>
    /// <param name="action"></param>
    /// <param name="Num"></param>
    public static void SetCheckEfficiency(Action action, int Num)
    {
        // Times Num synchronous calls against the real-time clock and logs the elapsed seconds;
        // the other overload fixes the count at 100000.
        float time = Time.realtimeSinceStartup;
        for (int i = 0; i < Num; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - time));
    }
    /// <summary>
    /// 设置检测效率
    /// </summary>
    /// <param name="action"></param>
    public static void SetCheckEfficiency(Action action)
    {
        float time = Time.realtimeSinceStartup;
        for (int i = 0; i < 100000; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - time));
    }
    #endregion

    #region float
    /// <summary>
    /// 789数据编号每次多加随机数0~10
    /// </summary>
    /// <param name="num">789数据</param>
    /// <returns></returns>
    public static int GetAddRandom(int num)
    {
        // Values above 1 get 0 to 9 added, because the int Random.Range excludes its upper bound;
        // 1 or less returns 1, e.g. 5 gives 5 to 14.
        return num > 1 ? (num + UnityEngine.Random.Range(0, 10)) : 1;
    }
    /// <summary>
    /// 角度转为弧度
    /// </summary>
    /// <param name="angle">角度</param>
    /// <returns></returns>
    public static float GetAngleToRadian(float angle)
    {
        return angle * angleToRadianConstant;
    }
    /// <summary>
    /// 获取角度
    /// </summary>
    /// <param name="radian">角度</param>
    public static float GetRadianToAngle(float radian)
    {
        return radian / angleToRadianConstant;
    }
    #endregion

    #region 【绘制h相关的路线】
    /// <summary>
    /// 绘制h相关的直线路径
    /// </summary>
    /// <param name="wayPoints">需要绘制的点位路线</param>
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        // One segment per consecutive pair; fewer than two points draw nothing.
        for (int i = 0; i < wayPoints.Length - 1; i++)
        {
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }
    /// <summary>
    /// 绘制h相关的曲线路径
    /// </summary>
    /// <param name="waypoints">需要绘制的点位路线</param>
    public static void SetDrawGizmosCurved(Vector3[] waypoints)
    {
        // Pads the path with an extra control point at each end so the spline passes through every
        // waypoint. The front pad is waypoints[1] and the back repeats the last waypoint; at least
        // two waypoints are needed.
        Vector3[] gizmoPoints = new Vector3[waypoints.Length + 2];
        waypoints.CopyTo(gizmoPoints, 1);
        gizmoPoints[0] = waypoints[1];
        gizmoPoints[gizmoPoints.Length - 1] = gizmoPoints[gizmoPoints.Length - 2];

        Vector3[] meshPoints;
        int division;
        // Ten samples per padded point, e.g. 4 waypoints give 6 padded points, 60 divisions and 61
        // samples joined by 60 lines.
        division = gizmoPoints.Length * 10;
        meshPoints = new Vector3[division + 1];
        for (int i = 0; i <= division; i++)
        {
            float time = (float)i / division;
            Vector3 pos = GetPointOnCurve(gizmoPoints, time);
            meshPoints[i] = pos;
        }
        Vector3 prevPos = meshPoints[0];
        for (int i = 1; i < meshPoints.Length; i++)
        {
            Vector3 currPos = meshPoints[i];
            Gizmos.DrawLine(currPos, prevPos);
            prevPos = currPos;
        }
    }
    private static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
    {
        // With n padded points there are n-3 segments. Parameter t picks segment floor(t*(n-3)),
        // capped at the last one so t = 1 stays in range, and u is the position inside that
        // segment.
        int numSections = gizmoPoints.Length - 3;
        int tSec = (int)Mathf.Floor(t * numSections);
        int currPt = numSections - 1;
        if (currPt > tSec)
        {
            currPt = tSec;
        }
        float u = t * numSections - currPt;
        Vector3 a = gizmoPoints[currPt];
        Vector3 b = gizmoPoints[currPt + 1];
        Vector3 c = gizmoPoints[currPt + 2];
        Vector3 d = gizmoPoints[currPt + 3];
        // Catmull-Rom formula: at u = 0 it yields b, at u = 1 it yields c, and a and d only shape
        // the tangents.
        Vector3 v3 = 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
        return v3;
    }
    #endregion

    #region【相机相关】
    /// <summary>
    /// 获取摄像机外的四个角的位置
    /// </summary>
    /// <param name="thisCamera">相机</param>
    /// <param name="distance">偏移距离</param>
    /// <returns></returns>
    public static Vector3[] GetCorners(Camera thisCamera, float distance)
    {
        if (thisCamera == null)
        {
            // With no camera it returns four zero vectors rather than null.
            return new Vector3[4];
        }
        Transform camTransform = thisCamera.transform;
        // Order is upper-left, upper-right, lower-left, lower-right; the visibility checks index
        // corners by this order.
        Vector3[] corners = new Vector3[4];

        float halfFOV = (thisCamera.fieldOfView * 0.5f) * Mathf.Deg2Rad;
        float aspect = thisCamera.aspect;

        // Half height of the view plane at that distance from the vertical field of view, widened
        // by the aspect ratio. For example, FOV 60, distance 10 and aspect 2 give about 5.77 and
        // 11.55.
        float height = distance * Mathf.Tan(halfFOV);
        float width = height * aspect;

        // UpperLeft
        corners[0] = camTransform.position - (camTransform.right * width);
        corners[0] += camTransform.up * height;
        corners[0] += camTransform.forward * distance;

        // UpperRight
        corners[1] = camTransform.position + (camTransform.right * width);
        corners[1] += camTransform.up * height;
        corners[1] += camTransform.forward * distance;

        // LowerLeft
        corners[2] = camTransform.position - (camTransform.right * width);
        corners[2] -= camTransform.up * height;
        corners[2] += camTransform.forward * distance;

        // LowerRight
        corners[3] = camTransform.position + (camTransform.right * width);
        corners[3] -= camTransform.up * height;
        corners[3] += camTransform.forward * distance;

        return corners;
    }
    /// <summary>
    /// 检测目标是否在相机外
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="distance">偏移距离</param>
    /// <param name="isPlayerTrunX">是否为X轴移动 true为X轴</param>
    /// <returns></returns>
    public static bool CheckIsOutOfCamera(Vector3 target, float distance = 0, bool isPlayerTrunX = false)
    {
        // With no main camera it reports true.
        if (Camera.main == null)
        {
            return true;
        }
        //目标与相机的长度
        float length = Data.self.isPlayerTrunX ? Mathf.Abs(Camera.main.transform.position.z - target.z) :
            Mathf.Abs(Camera.main.transform.position.x - target.x);
        //相机视野角
        float angle = (Camera.main.fieldOfView * 0.5f) * Mathf.Deg2Rad;
        //目标点与相机的高度
        float screenDis = (length) * Mathf.Tan(angle) * Camera.main.aspect;

        // screenDis is the view's half width at the target's depth. When Data.self.isPlayerTrunX
        // is set, depth is measured along z and the target's x is tested; otherwise x and z swap
        // roles. The result is true when the target lies within that half width plus distance of
        // the camera.
        if (Data.self.isPlayerTrunX)
        {
            return target.x >= Camera.main.transform.position.x - screenDis - distance &&
                                target.x <= Camera.main.transform.position.x + screenDis + distance;
        }
        else
        {
            return target.z >= Camera.main.transform.position.z - screenDis - distance &&
                    target.z <= Camera.main.transform.position.z + screenDis + distance;
        }
    }
    /// <summary>
    /// 检测目标实体（球）是否在相机外
    /// </summary>
    /// <param name="target">目标实体</param>
    /// <param name="distance">偏移距离</param>
    /// <returns></returns>
    public static bool CheckInCamera(Transform target, float distance)
    {
        // Compares z with the upper-left and upper-right corners and y with the upper-right and
        // lower-right ones, so it only fits a camera whose right axis points along +z and up along
        // +y.
        Vector3[] cornermain = Tool.GetCorners(Camera.main, distance);
        //左右
        if (target.position.z <= cornermain[1].z &&
          target.position.z >= cornermain[0].z)
        {
            //高低
            if (target.position.y <= cornermain[1].y &&
                target.position.y >= cornermain[3].y)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 检测目标实体方块（方块）是否在相机外
    /// </summary>
    /// <param name="target">目标实体</param>
    /// <param name="disCamera">偏移距离</param>
    /// <returns></returns>
    public static bool CheckInCameraRect(Transform target, float disCamera)
    {
        // Same test with per-side margins from Data.self.ObjOutCameraRectV4: x and y move the top
        // and bottom limits, z and w the right and left ones.
        Vector3[] cornermain = Tool.GetCorners(Camera.main, disCamera);
        //左右
        if (target.position.z <= cornermain[1].z + Data.self.ObjOutCameraRectV4.w &&
          target.position.z >= cornermain[0].z + Data.self.ObjOutCameraRectV4.z)
        {
            //高低
            if (target.position.y <= cornermain[1].y + Data.self.ObjOutCameraRectV4.x &&
                target.position.y >= cornermain[3].y + Data.self.ObjOutCameraRectV4.y)
            {
                return true;
            }
        }
        return false;
    }   
    /// <summary>
    /// 获取屏幕宽高比
    /// </summary>
    /// <returns></returns>
    public static float GetScreen()
    {
        // Divides as floats, so 1920 by 1080 gives about 1.78 instead of integer 1.
        float width = Screen.width;
        float height = Screen.height;
        return width / height;
    }

    /// <summary>
    /// 屏幕高低宽。True为屏幕的高；相反返回屏幕
    /// </summary>
    /// <param name="isHeight"></param>
    /// <returns></returns>
    public static int GetScreen(bool isHeight)
    {
        return isHeight ? Screen.height : Screen.width;
    }
    #endregion
}
