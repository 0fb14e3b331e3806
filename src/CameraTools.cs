/*
 * Editor gizmo helper. OnDrawGizmos draws the camera's view rectangle in red, at the
 * camera-to-target x distance, and a yellow rectangle enlarged from it by the offsets in V4.
 */
using UnityEngine;

//摄像机的内容
public class CameraTools : MonoBehaviour
{
    public Camera thisCamera;						//摄像机组件
    public Transform target;						//摄像机跟随的目标
    /// <summary>
    /// x and y shift the top and bottom edges in y, and z and w shift the left and right edges in
    /// z. The default raises the top 30, lowers the bottom 30, and moves the left edge by -10 and
    /// the right edge by +30.
    /// </summary>
    public Vector4 V4 = new Vector4(30, -30, -10, 30);
    private void OnDrawGizmos()
    {
        // The slice distance is the absolute x gap between camera and target.
        Vector3[] corners = Tool.GetCorners(thisCamera, Mathf.Abs(transform.position.x - target.position.x));	//获取摄像机近视椎体的4个角	
        Gizmos.color = new Color(1, 0, 0, 1);
        Gizmos.DrawLine(corners[0], corners[1]);
        Gizmos.DrawLine(corners[1], corners[3]);
        Gizmos.DrawLine(corners[3], corners[2]);
        Gizmos.DrawLine(corners[2], corners[0]);

        Gizmos.color = new Color(1, 1, 0, 1);
        Vector3 LeftTop = new Vector3(corners[0].x, corners[0].y + V4.x, corners[0].z + V4.z);
        Vector3 RightTop = new Vector3(corners[1].x, corners[1].y + V4.x, corners[1].z + V4.w);
        Vector3 LeftBottom = new Vector3(corners[2].x, corners[2].y + V4.y, corners[2].z + V4.z);
        Vector3 RightBottom = new Vector3(corners[3].x, corners[3].y + V4.y, corners[3].z + V4.w);
        Gizmos.DrawLine(LeftTop, RightTop);
        Gizmos.DrawLine(RightTop, RightBottom);
        Gizmos.DrawLine(RightBottom, LeftBottom);
        Gizmos.DrawLine(LeftBottom, LeftTop);
    }
}
