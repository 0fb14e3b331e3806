/*
 * Turns a camera between screen views with DOTween rotations and records which view it is in.
 * setMoveChange reads curMoveType to pick a rotation, then overwrites it with the requested view,
 * so the field always names the view last requested. In Awake it reads the DOTweenPath on the
 * camera and builds forward and backward waypoint arrays that start or end at the camera's current
 * position.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;


/// <summary>
/// 坦克//飞机界面切换时的动画效果
/// </summary>

public class CameraChange : MonoBehaviour {

    [CNName("用于变化的相机控件")]
    public Transform cameraTF;

    [CNName("当前摄像机所处的界面")]
    public CameraMoveType curMoveType;

    [CNName("镜头上下移动时间(越小越快)")]
    public float upDownTime;

    [CNName("镜头左右移动时间(越小越快)")]
    public float leftRightTime;

    Transform myTF;

    [NonSerialized]
    public DOTweenPath curTweenPath;

    /// <summary>
    /// GetWayPoint builds this from the camera position followed by the path waypoints, and
    /// pathToTank holds the same points in reverse. For waypoints A and B this gives [camera, A, B]
    /// and [B, A, camera].
    /// </summary>
    Vector3[] pathToPanel;

    Vector3[] pathToTank;
    #region  Unity监听
    void Awake()
    {
        myTF=this.transform;
        GetWayPoint();
    }
    void LateUpdate()
    {
        cameraMove();
    }
    #endregion

    #region  Public

    void cameraMove()
    {
    }
    /// <summary>
    /// The callback runs at once, before any rotation starts, and not when the rotation finishes.
    /// </summary>
    public void setMoveChange(CameraMoveType type, Action completeEvent = null)
    {
        if (completeEvent != null)
        { completeEvent(); }
        switch (type)
        {
            case CameraMoveType.飞机界面:
                // Leaving 升级界面 for either vehicle view turns the camera to yaw -57. Moving between
                // the two vehicle views starts no tween.
                if (curMoveType == CameraMoveType.升级界面)
                {
                    cameraTF.DORotate(new Vector3(cameraTF.eulerAngles.x, -57, cameraTF.eulerAngles.z), leftRightTime, RotateMode.Fast);
                }
                break;

            case CameraMoveType.坦克界面:
                if (curMoveType == CameraMoveType.升级界面)
                {                    
                    cameraTF.DORotate(new Vector3(cameraTF.eulerAngles.x,-57,cameraTF.eulerAngles.z), leftRightTime, RotateMode.Fast);
                }
                break;

            case CameraMoveType.升级界面:
                cameraTF.DORotate(new Vector3(cameraTF.eulerAngles.x, -43, cameraTF.eulerAngles.z), leftRightTime, RotateMode.Fast);
                break;

            default:
                break;
        }
        curMoveType = type;
    }
    #endregion

    #region  Private
    void GetWayPoint()
    {
        if (!curTweenPath)
        {
            curTweenPath = cameraTF.GetComponent<DOTweenPath>();
        }

        List<Vector3> wayPointList = curTweenPath.wps;
        // Insert and Reverse change the component's own wps list, so afterwards that list begins
        // with the last waypoint and ends with the camera's start position.
        wayPointList.Insert(0, cameraTF.position);
        pathToPanel = wayPointList.ToArray();
        wayPointList.Reverse();
        pathToTank = wayPointList.ToArray();
    }
    #endregion


}
