/*
 * The hide and reshow happen only on the first activation, since Start runs once, and Invoke waits
 * in scaled time.
 */
using UnityEngine;

/// <summary>
/// Delay.cs
/// 启动时隐藏自身，delayTime 秒后重新激活
/// </summary>
public class Delay : MonoBehaviour {

    public float delayTime = 1.0f;
    void Start()
    {
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        gameObject.SetActive(true);
    }
}
