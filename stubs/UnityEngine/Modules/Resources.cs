// Stand-in for Unity's Resources: text assets come from files under <app dir>/Resources; missing sprites, textures and clips come back as blank placeholders; prefabs are not made up.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // Repeated loads of one path and type return the same instance, as in Unity.
        public static Object Load(string path, Type systemTypeInstance)
        {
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
