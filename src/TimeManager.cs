/*
 * Runs a temporary slow-motion effect. DoSlowmotion drops the time scale and disables buttons, and
 * Update waits out a hold, then ramps time back to normal and restores the saved settings.
 */
using UnityEngine;

/// <summary>
/// 时间管理
/// </summary>
public class TimeManager : MonoBehaviour
{
    private bool isUpdate = false;
    public float slowdownFactor = 0.05f;
    public float slowdownLength = 2f;
    public float keepTm = 1f;

    private float oriTimeScale;
    private float oriFixedDeltaTime;


    private void Update()
    {
        if (!isUpdate) return;
        // Uses unscaled time because scaled time is slowed by the effect itself.
        keepTm -= Time.unscaledDeltaTime;
        if (keepTm >= 0) return;

        // Rises by 1/slowdownLength per real second; from 0.05 with length 2, full speed returns
        // after about 1.9 seconds.
        Time.timeScale += (1 / slowdownLength) * Time.unscaledDeltaTime;
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);
        if (Time.timeScale == 1)
        {
            Time.timeScale = oriTimeScale;
            Time.fixedDeltaTime = oriFixedDeltaTime;

            isUpdate = false;
            Data.self.beBtnDisable = false;
        }
    }

    public void DoSlowmotion()
    {
        isUpdate = true;
        
        oriTimeScale = Time.timeScale;
        oriFixedDeltaTime = Time.fixedDeltaTime;
        Time.timeScale = slowdownFactor;
        // Keeps the physics step at 0.02 s per unit of time scale.
        Time.fixedDeltaTime = Time.timeScale * .02f;

        Data.self.beBtnDisable = true;
    }
}
