/*
 * Counts nested pause requests; time stays stopped until every request is released, then returns
 * to the normal scale.
 */
using UnityEngine;

/// <summary>
/// 关卡时间缩放管理 
/// </summary>
public static class TimeScale
{
    static float normalTimeScale = 1;
    static int pauseNum = 0;
    public static void SetPause(bool isPause)
    {
        if (isPause)
        {
            pauseNum++;
            Time.timeScale = 0;
        }
        else
        {
            // An unpause with no pending pause is ignored.
            if (pauseNum > 0)
            {
                pauseNum--;
                if (pauseNum == 0) Time.timeScale = normalTimeScale;
            }
        }
    }

    public static void SetNormalTimeScale(float timeScale)
    {
        normalTimeScale = timeScale;
        // While paused, the new scale is only stored and gets applied at the last unpause.
        if (pauseNum == 0) Time.timeScale = timeScale;
    }

    public static bool GetCurIsPause()
    {
        if (pauseNum == 0) return false;
        else return true;
    }
}
