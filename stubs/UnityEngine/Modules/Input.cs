// Stand-in for Unity's Input: no device is ever pressed or touched, except a key tapped through PressKey.
namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Alpha1 = 49, Alpha9 = 57, A = 97, D = 100, J = 106, K = 107 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool GetKey(KeyCode key) => key != KeyCode.None && Down() == key;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Down() == key;
        // A start program or test taps a key as a device would: it is down during the next frame only.
        public static void PressKey(KeyCode key) => pending = key;
        static KeyCode pending, down;
        static int seenFrame = -1;
        static KeyCode Down()
        {
            if (Time.frameCount != seenFrame) { seenFrame = Time.frameCount; down = pending; pending = KeyCode.None; }
            return down;
        }
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }
}
