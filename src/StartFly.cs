/*
 * One-time trigger that switches into flight when the player enters. It disables shooting input,
 * clears FollowC's shoot target and idles the player, and unless direct start is set it spawns the
 * pilot dialogue.
 */
using UnityEngine;

public class StartFly : MonoBehaviour
{
    bool isCollider;
    /// <summary>
    /// Offset in FollowC's local space: 10 units down and 10 ahead, before scale.
    /// </summary>
    private Vector3 fixPos = new Vector3(0, -10, 10);

    void OnEnable()
    {
        isCollider = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (isCollider)
        {
            return;
        }

        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null)
        {
            WDebug.WLog("玩家在此进入飞行模式");
            isCollider = true;
            SetFly();
            // Deactivating itself stops further triggers; OnEnable rearms it if the object is
            // reused.
            gameObject.SetActive(false);
        }
    }

    void SetFly()
    {
        //禁止开枪
        Data.self.beBtnDisable = true;
        FollowC.self.existShootBiont = null;
        //禁止懒机
        FollowC.self.isNoBossFly = true;

        Player.self.SetIdle();

        Vector3 pos = FollowC.self.myTF.TransformPoint(fixPos);

        if (!Data.self.isDirectStart)
        {
            Data.self.uiPool.SetSpawn(Data.self.PlayerDialogue, pos, Quaternion.identity).GetComponent<Conversation>().SetPlaneToSky(pos);
        }
    }
}
