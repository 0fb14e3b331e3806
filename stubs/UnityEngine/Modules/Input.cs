// Stand-in for Unity's Input: no touch screen; the keys and the mouse's first button are what the start program or a
// test works through PressKey, HoldKey/ReleaseKey and PressPointer/MovePointer/ReleasePointer.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Alpha1 = 49, Alpha9 = 57, A = 97, D = 100, J = 106, K = 107 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        // As a device would: a tapped key is down for the next frame only; a held key or the held pointer (button 0) is
        // down from the next frame until the frame after its release. Each frame reads the devices as it begins.
        public static void PressKey(KeyCode key) => taps.Add(key);
        public static void HoldKey(KeyCode key) => held.Add(key);
        public static void ReleaseKey(KeyCode key) => held.Remove(key);
        public static void PressPointer(Vector2 position) { mousePosition = position; pointerHeld = true; }
        public static void MovePointer(Vector2 position) => mousePosition = position;
        public static void ReleasePointer() => pointerHeld = false;

        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static bool pointerHeld, pointerNow, pointerBefore;

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
            now.UnionWith(taps);
            taps.Clear();
            pointerBefore = pointerNow;
            pointerNow = pointerHeld;
        }

        internal static void Reset()
        {
            held.Clear();
            taps.Clear();
            now.Clear();
            before.Clear();
            pointerHeld = pointerNow = pointerBefore = false;
            mousePosition = Vector3.zero;
        }

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => before.Contains(key) && !now.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && pointerNow;
        public static bool GetMouseButtonDown(int button) => button == 0 && pointerNow && !pointerBefore;
        public static bool GetMouseButtonUp(int button) => button == 0 && pointerBefore && !pointerNow;
    }
}
