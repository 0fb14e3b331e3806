// Stand-in for Unity's platform services: Application, Screen, SystemInfo, offline WWW/WWWForm and the never-reached Android Java bridge.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string persistentPath;

        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string dataPath => AppContext.BaseDirectory;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;

        // UNITY_PERSISTENT_DATA_PATH if set, else ~/.local/share/tankgame; created on first use.
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "tankgame");
                    Directory.CreateDirectory(p);
                    persistentPath = p;
                }
                return persistentPath;
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity's player, which closes the application.
        /// </summary>
        public static void Quit() { }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 540;
        /// <summary>
        /// Always reports 960 by 540, even after SetResolution, unlike Unity, which reports the
        /// monitor's actual resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 960, height = 540 };
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// The fullscreen argument is ignored: only the reported width and height change, and no
        /// window is resized.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "desktop-" + Environment.MachineName;
        public static string deviceModel => "Desktop PC";
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }
        public void AddField(string fieldName, int i) { }
    }

    // There is no network: every request is done at once and failed.
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { }
        public WWW(string url, WWWForm form) { }

        public override bool keepWaiting => false;
        public string error => "offline";
        public string text => "";
        public byte[] bytes => new byte[0];
    }

    // Only reached when Application.platform is Android, which it never is here.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) => default;
        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
