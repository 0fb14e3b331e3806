/*
 * Draws a red text overlay of Unity Profiler memory figures, rebuilding the text on every OnGUI
 * call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Profiling;


//显示内存信息
public class ShowMemoryInfo : MonoBehaviour
{
    private GUIStyle style = new GUIStyle();
    /// <summary>
    /// Reused across GUI calls and emptied at the start of each one instead of allocating a new
    /// builder.
    /// </summary>
    private StringBuilder info = new StringBuilder();


    void OnGUI()
    {
        style.normal.background = null;   
        style.normal.textColor = new Color(1, 0, 0);
        info.Remove(0, info.Length);

        // Byte counts are divided by 1024 twice in float to get megabytes and printed with one
        // decimal; 52428800 bytes shows as 50.0 MB.
        info.AppendLine("usedHeapSize : " + Convert.ToDouble(Profiler.usedHeapSizeLong / 1024.0f / 1024.0f).ToString("0.0") + " MB");
        info.AppendLine("logFile : " + Profiler.logFile);
   
    
        info.AppendLine("GetMonoHeapSize : " + Convert.ToDouble(Profiler.GetMonoHeapSizeLong() / 1024.0f / 1024.0f).ToString("0.0") + " MB");
        info.AppendLine("GetMonoUsedSize : " + Convert.ToDouble(Profiler.GetMonoUsedSizeLong() / 1024.0f / 1024.0f).ToString("0.0") + " MB");

        info.AppendLine("实际分配内存GetTotalAllocatedMemory : " + Convert.ToDouble(Profiler.GetTotalAllocatedMemoryLong() / 1024.0f / 1024.0f).ToString("0.0") + " MB");
        info.AppendLine("总内存/GetTotalReservedMemory : " + Convert.ToDouble(Profiler.GetTotalReservedMemoryLong() / 1024.0f / 1024.0f).ToString("0.0") + " MB");
        info.AppendLine("未使用内存/GetTotalUnusedReservedMemory : " + Convert.ToDouble(Profiler.GetTotalUnusedReservedMemoryLong() / 1024.0f / 1024.0f).ToString("0.0") + " MB");

        // The label starts an eighth of the screen width from the left and 100 pixels down, and is
        // half a screen wide.
        GUI.Label(new Rect(Screen.width / 8, 100, Screen.width / 2, Screen.height), info.ToString(), style);
    }

}
