/*
 * Trigger zone that, the first time the player enters after each enable, asks CameraMgr to tween
 * to this zone's offsets over ViewTm seconds, or to the default offsets when isDefault is set.
 */
using DG.Tweening;
using UnityEngine;

//视阈设置模式

public class SetCameraView : MonoBehaviour
{
    public bool isDefault;
    [KV.VisibilityWithBool("isDefault")]
    public float CameraSetDeepth;
    [KV.VisibilityWithBool("isDefault")]
    public float CameraSetWide;
    [KV.VisibilityWithBool("isDefault")]
    public float CameraSetHeigh;
    public float ViewTm;

    bool isCollider;

    void Start() {
    }

    void OnEnable() {
        // Re-arms the trigger each time the object is enabled.
        isCollider = false;
    }

    void OnTriggerEnter(Collider other) {
        if (isCollider) return;
        // Requires both the player layer and a Player component, so other colliders on that layer
        // are ignored.
        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null) {//判断玩家的情况
            // Arguments follow SetCameraMove's order: depth, height, then width.
            CameraMgr.self.SetCameraMove(isDefault, CameraSetDeepth, CameraSetHeigh, CameraSetWide, ViewTm);
            isCollider = true;
        }
    }
}
