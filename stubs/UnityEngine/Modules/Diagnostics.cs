// Stand-in for Unity's Debug, Gizmos, GUI/GUIStyle and Profiler: logs go to the console, drawing does nothing, memory figures come from the .NET GC.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view for the
        /// given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        static long Used => GC.GetTotalMemory(false);
        static long Reserved => Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, Used);

        public static long usedHeapSizeLong => Used;
        public static string logFile => "";
        public static long GetMonoHeapSizeLong() => Reserved;
        public static long GetMonoUsedSizeLong() => Used;
        /// <summary>
        /// Reports only the managed heap here, unlike Unity, where this counts what its native
        /// allocators hold.
        /// </summary>
        public static long GetTotalAllocatedMemoryLong() => Used;
        public static long GetTotalReservedMemoryLong() => Reserved;
        public static long GetTotalUnusedReservedMemoryLong() => Reserved - Used;
    }
}
