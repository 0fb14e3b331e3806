using System;
using UnityEngine;

public class WTimeManager : MonoBehaviour
{
    #region SaveData
    /// <summary>
    /// 保存标记的时间
    /// </summary>
    /// <param name="saveTimeKey">保存的值</param>
    /// <param name="time">时间</param>
    public static void SaveTime(string saveTimeKey, DateTime time)
    {
        SaveDataManager.SaveData(saveTimeKey, time);
    }
    /// <summary>
    /// 读取标记的时间
    /// </summary>
    /// <param name="saveTimeKey">保存的值</param>
    /// <returns></returns>
    public static DateTime GetTime(string saveTimeKey)
    {
        return SaveDataManager.ReadData<DateTime>(saveTimeKey);
    }
    #endregion

    #region TimeSystem
    /// <summary>
    /// 获取两个时间相差的时间
    /// </summary>
    /// <param name="time1">当前时间</param>
    /// <param name="time2">要穿越的时间</param>
    /// <returns></returns>
    public static TimeSpan GetReduceTime(DateTime time1, DateTime time2)
    {
        // Result is time2 - time1, so it is negative when time2 is earlier.
        TimeSpan reduceTime = time2 - time1;
        return reduceTime;
    }
    /// <summary>
    /// 获取to开始时间相减的时间
    /// </summary>
    /// <param name="saveTimeKey">时间单位</param>
    /// <returns></returns>
    public static TimeSpan GetReduceTime(string saveTimeKey)
    {
        // Elapsed time from the saved stamp to now, in local time.
        TimeSpan reduceTime = DateTime.Now - GetTime(saveTimeKey);
        return reduceTime;
    }
    /// <summary>
    /// 获取to开始时间相减的一格式时间 00：00：00
    /// </summary>
    /// <param name="saveTimeKey">时间单位</param>
    /// <returns></returns>
    public static string GetReduceTimeFormat(string saveTimeKey)
    {
        string shwoTime = string.Empty;
        //获取时间
        TimeSpan reduceTime = DateTime.Now - GetTime(saveTimeKey);
        //时间=》字符串
        shwoTime = reduceTime.Hours + ":" + reduceTime.Minutes + ":" + reduceTime.Seconds;
        return shwoTime;
    }
    /// <summary>
    /// 获取to开始时间相减的一格式时间 00：00：00
    /// </summary>
    /// <param name="time">单位时间</param>
    /// <returns></returns>
    public static string GetReduceTimeFormat(TimeSpan time)
    {
        string shwoTime = string.Empty;
        shwoTime = time.Hours + ":" + time.Minutes + ":" + time.Seconds;
        return shwoTime;
    }
    #endregion
}
