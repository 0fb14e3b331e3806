// Stand-in for Unity's PlayerPrefs: a typed key-value store kept as JSON in <persistentDataPath>/playerprefs.json, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is stored as a string prefixed by its type: 'i' int, 'f' float, 's' string.
        static Dictionary<string, string> store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, string> Store
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return store;
            }
        }

        static string Raw(string key, char type) => Store.TryGetValue(key, out var v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;

        static void Put(string key, string value) { Store[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Raw(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Raw(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Raw(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Put(key, "i" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Put(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Put(key, "s" + value);
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
        public static void DeleteAll() { Store.Clear(); Save(); }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Store));
    }
}
