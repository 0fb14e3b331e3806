/*
 * On the first player-layer entry, deactivates the pig trigger object so its trigger callbacks
 * stop.
 */
using UnityEngine;


/// <summary>
/// 离开背景三只小猪
/// </summary>
public class CancelThreePig : MonoBehaviour {
    [CNName("小猪激活器", false)]
    public ActivatePig pigTrigger;

    bool isTriggered;

    private void OnTriggerEnter(Collider other)
    {
        if (!isTriggered && other.gameObject.layer == Data.self.playerLayer)
        {
            isTriggered = true;

            pigTrigger.gameObject.SetActive(false);
        }
    }
}
