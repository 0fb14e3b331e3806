/*
 * Swaps weather objects the first time the player enters this trigger.
 */
using UnityEngine;

/// <summary>
/// 触发后切换天气
/// </summary>
public class ShowWeather : MonoBehaviour
{
    /// <summary>
    /// 隐藏的物体
    /// </summary>
    public GameObject hideWeather;

    /// <summary>
    /// 显示的物体
    /// </summary>
    public GameObject showWeather;

    bool isTrigger;

    void Awake()
    {
        isTrigger = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(isTrigger)
        {
            return;
        }

        // Requires both the player layer and a Player component. It then hides one object and
        // shows the other (either may be null) and deactivates itself, so it fires only once.
        if (other.gameObject.layer == Data.self.playerLayer && other.gameObject.GetComponent<Player>())
        {
            isTrigger = true;
            if (hideWeather != null)
            {
                hideWeather.SetActive(false);
            }
            if (showWeather != null)
            {
                showWeather.SetActive(true);
            }
            gameObject.SetActive(false);
        }
    }
}
