/*
 * Runs the garage scene: a tank platform and a plane platform, at most one of them shown, plus the
 * CameraChange that frames them. setCameraMoveChange swaps the visible platform and then passes
 * the view change to CameraChange for its rotation. ReturnTankOrPanelPanel instead moves the
 * camera straight to a stored position with no tween. Update spins the shown platform while a
 * selection panel is open, and the object survives scene loads behind the static self.
 */
using System;
using UnityEngine;

/// <summary>
/// 车库界面相关脚本
/// </summary>

public class PanelCarport : MonoBehaviour
{
    public static PanelCarport self;

    [CNName("表示当前显示那个界面")]
    public RoleType curShwoType;

    [CNName("镜头移动控制脚本")]
    public CameraChange camerachange;

    [CNName("坦克平台")]
    public CarportRoles tankCarport;

    [CNName("飞机平台")]
    public CarportRoles planeCarport;

    [CNName("角色旋转速度")]
    public float roleRotateSpeed;

    private Vector3 firstCameraPos;

    private Vector3 lastCameraPos;

    [CNName("震动摄像机")]
    public GameObject ShakeCamera;

    [CNName("实时光")]
    public GameObject realLight;

    #region  Unity監聽

    void Awake()
    {
        self = this;
        // Both positions are read only once, here. One is the camera's start and the other is the
        // first entry of the tween path's waypoint list as it stands at this moment.
        // ReturnTankOrPanelPanel later snaps the camera to them.
        firstCameraPos = camerachange.cameraTF.position;
        lastCameraPos = camerachange.curTweenPath.wps[0];
        curShwoType = RoleType.T_Tank;
        DontDestroyOnLoad(this.gameObject);
    }

    void OnEnable()
    {
        ShakeCamera.SetActive(false);
    }

    void Update()
    {
        // A zero speed skips all rotation. Rotating around the platform's own position spins it in
        // place about the world up axis at roleRotateSpeed degrees per second.
        if (roleRotateSpeed!=0)
        {
            if (PanelSelectTank.bePanelActive() || PanelSelectPlane.bePanelActive())
            {

                if (curShwoType == RoleType.T_Tank)
                {
                    // When Data.self.curPlayerI is 4, the tank platform stays still.
                    if(Data.self.curPlayerI==4)
                    return;
                    tankCarport.transform.RotateAround(tankCarport.transform.position, Vector3.up, roleRotateSpeed * Time.deltaTime);
                }
                else
                {
                    planeCarport.transform.RotateAround(planeCarport.transform.position, Vector3.up, roleRotateSpeed * Time.deltaTime);

                }

            }
        }
    }

    #endregion

    /// <summary>
    /// 设置镜头移动动画
    /// </summary>
    /// <param name="type"></param>
    public void setCameraMoveChange(CameraMoveType type,Action endAction)
    {
        // 升级界面 leaves the shown platform as it is. 飞机界面 shows the plane platform, and any other
        // view shows the tank platform.
        if (type!=CameraMoveType.升级界面)
        {
            hideCarport();
            curShwoType = type == CameraMoveType.飞机界面 ? RoleType.T_Plane : RoleType.T_Tank;
            ShowCarport();
        }
        camerachange.setMoveChange(type, endAction);
    }

    /// <summary>
    /// 显示模型
    /// </summary>
    private void ShowCarport()
    {
        tankCarport.gameObject.SetActive(curShwoType == RoleType.T_Tank);
        planeCarport.gameObject.SetActive(curShwoType != RoleType.T_Tank);
    }

    /// <summary>
    /// 隐藏模型
    /// </summary>
    private void hideCarport()
    {
        planeCarport.gameObject.SetActive(false);
        tankCarport.gameObject.SetActive(false);
    }

	       #region  Public
    /// <summary>
    /// 设置摄像机
    /// </summary>
    /// <param name="isShow"></param>
    public void SetPortCamera(bool isShow)
    {
        camerachange.cameraTF.gameObject.SetActive(isShow);
        gameObject.SetActive(isShow);
    }
    #endregion

    #region  Private
    /// <summary>
    /// 返回到坦克界面（true）或者飞机界面（false）
    /// </summary>
    /// <param name="isTank"></param>
    public void ReturnTankOrPanelPanel(bool isTank = true)
    {

        // Does nothing while in 升级界面, or when the camera is already in the requested view.
        // Otherwise it sets the view, position and platform directly, so CameraChange's rotation
        // tweens are not used.
        if (camerachange.curMoveType != CameraMoveType.升级界面)
        {
            if (isTank)
            {
                if (camerachange.curMoveType != CameraMoveType.坦克界面)
                {
                    curShwoType = RoleType.T_Tank;
                    camerachange.curMoveType = CameraMoveType.坦克界面;
                    camerachange.cameraTF.position = firstCameraPos;
                    ShowCarport();
                }
            }
            else
            {
                if (camerachange.curMoveType != CameraMoveType.飞机界面)
                {
                    curShwoType = RoleType.T_Plane;
                    camerachange.curMoveType = CameraMoveType.飞机界面;
                    camerachange.cameraTF.position = lastCameraPos;
                    ShowCarport();
                }
            }
        }
    }
    #endregion

 
}
