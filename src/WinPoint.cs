/*
 * Triggers the win once per enable when a player-layer collider with a Player component enters. It
 * sets the win flag, shows the win panel unless the game was started directly, and takes control
 * away from the player.
 */
using UnityEngine;

public class WinPoint : MonoBehaviour
{
    /// <summary>
    /// 胜利碰撞触发一次
    /// </summary>
    private bool isCollider;
    private void OnEnable()
    {
        isCollider = false;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (isCollider) return;

        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>()!=null)
        {
            Data.self.isGameWin = true;
            if (!Data.self.isDirectStart)
            {
                GamePanel.self.showGameWin();
            }
            else
            {
                Debug.Log("胜利了");
            }
            WDebug.WLog("玩家失控_WindPoint");
            Player.self.IsDisControl = true;
            isCollider = true;
        }
    }
}
