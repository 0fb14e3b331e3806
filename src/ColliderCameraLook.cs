/*
 * One-shot camera move. The first Player to enter sends the camera to a fixed point, after delayTm
 * if it is set, passing the stay, go and back times to CameraMgr. It also takes control from the
 * player when stayTm is not negative, and hides stopPlayerTF after stayTm.
 */
using UnityEngine;

/// <summary>
/// 碰撞之后移动至目标点
/// </summary>
public class ColliderCameraLook : MonoBehaviour {

    [CNName("移动到目标的位置", false)]
    public Transform target;
    public Vector3 addPos;
    bool isColliderOnce;//才触发的一次

    Vector3 targetPos;
    public Vector3 targetRot;

    [CNName("延迟时间", false)]
    public float delayTm;
    [CNName("停滞时间", false)]
    public float stayTm;
    [CNName("移动时间", false)]
    public float goTm = 1;//往目标方向移动的时间
    [CNName("返回时间", false)]
    public float backTm = 1;//返回原方向需要的时间
    public Transform stopPlayerTF;

    private void Awake()
    {
        isColliderOnce = false;
        // The target point is computed once from target's local space, so later moves of target do
        // not change where the camera goes.
        targetPos = target.TransformPoint(addPos);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer || other.gameObject.GetComponent<Player>() == null)
        {
            return;
        }

        if (isColliderOnce) return;

        isColliderOnce = true;

        if (delayTm > 0)
        {
            Tool.SetCoroutine(Data.self, () =>
            {
                if (CameraMgr.self)
                {
                    CameraMgr.self.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm, true);
                }
            }, delayTm);
        }
        else
        {
            if (CameraMgr.self)
            {
                CameraMgr.self.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm, true);
            }
        }
        if (stayTm >= 0)
        {
            WDebug.WLog("玩家失控_ColloderCameerLook");
            Player.self.IsDisControl = true;
        }
        if (stopPlayerTF != null)
        {
            // This delay counts from the trigger, not from the end of delayTm.
            Tool.SetCoroutine(this, () =>
            {
                stopPlayerTF.gameObject.SetActive(false);
            }, stayTm);
        }
    }
}
