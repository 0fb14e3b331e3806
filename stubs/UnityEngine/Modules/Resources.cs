// Stand-in for Unity's Resources: text assets come from files under <app dir>/Resources; missing sprites, textures and clips come back as blank placeholders;
// prefabs are what the player registered (Register), as Unity's player holds the built ones; any other path gives null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>The player's part: makes an asset (a prefab) loadable under its Resources path.</summary>
        public static void Register(string path, Object asset) => registered[path] = asset;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // Repeated loads of one path and type return the same instance, as in Unity.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out var asset) && asset && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            string key = systemTypeInstance.FullName + ":" + path;
            if (loaded.TryGetValue(key, out var cached) && cached) return cached;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object result = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in textExtensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) { result = new TextAsset(File.ReadAllBytes(file)); break; }
                }
            }
            else if (systemTypeInstance == typeof(Sprite)) result = new Sprite();
            else if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture)) result = new Texture2D(1, 1);
            else if (systemTypeInstance == typeof(AudioClip)) result = new AudioClip();
            if (result == null) return null;
            result.name = last;
            loaded[key] = result;
            return result;
        }
    }
}
