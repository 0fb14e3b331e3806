// Stand-in for the publisher's SDK: local items (counts and levels in PlayerPrefs), the item-count event, int store and MD5 keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class LItem
{
    internal readonly int id;
    public string name;
    public string spriteName;
    readonly int startCount;
    readonly string countKey, levelKey;

    internal LItem(int id, string name, string spriteName, int startCount)
    {
        this.id = id; this.name = name; this.spriteName = spriteName; this.startCount = startCount;
        countKey = "LItem" + id + "_Count"; levelKey = "LItem" + id + "_Level";
    }

    public int Count
    {
        get { return PlayerPrefs.GetInt(countKey, startCount); }
        set
        {
            int delta = value - Count;
            PlayerPrefs.SetInt(countKey, value);
            if (delta != 0) LGameEventDispatcher.dispatchEvent("LItemCountChangeEvent", LItemManager.Instance, new LItemCountChangeEvent { itemId = id, nums = delta });
        }
    }

    public int Level
    {
        get { return PlayerPrefs.GetInt(levelKey, 1); }
        set { PlayerPrefs.SetInt(levelKey, value); }
    }
}

public class LItemManager
{
    static LItemManager instance;
    public static LItemManager Instance { get { return instance ?? (instance = new LItemManager()); } }

    public LItem GetItem(int itemId) { LItem it; return LSDKTables.Items.TryGetValue(itemId, out it) ? it : null; }

    public void AddItem(int itemId, int count) { LItem it = GetItem(itemId); if (it != null) it.Count += count; }

    public bool UseItem(int itemId, int count, LogData log)
    {
        LItem it = GetItem(itemId);
        if (it == null || it.Count < count) return false;
        it.Count -= count;
        return true;
    }

    public void UpgradeItem(int itemId) { LItem it = GetItem(itemId); if (it != null) it.Level += 1; }

    public void UpgradeItemTo(int itemId, int level) { LItem it = GetItem(itemId); if (it != null) it.Level = level; }

    // Applies deltas from the SDK side: count and level both go up by the given amounts.
    public void SynchronizeItem(int itemId, int count, int level)
    {
        LItem it = GetItem(itemId);
        if (it == null) return;
        it.Count += count;
        it.Level += level;
    }

    // {"id":[count,level],...} in id order.
    public string GetItemDataString()
    {
        List<string> parts = new List<string>();
        foreach (LItem it in LSDKTables.Items.Values) parts.Add("\"" + it.id + "\":[" + it.Count + "," + it.Level + "]");
        return "{" + string.Join(",", parts) + "}";
    }
}

public class LGameEvent { }

public class LItemCountChangeEvent : LGameEvent
{
    public int itemId;
    public int nums;
}

public static class LGameEventDispatcher
{
    static readonly Dictionary<string, Action<object, LGameEvent>> listeners = new Dictionary<string, Action<object, LGameEvent>>();

    public static void addListener(string type, Action<object, LGameEvent> listener)
    {
        Action<object, LGameEvent> old;
        listeners.TryGetValue(type, out old);
        listeners[type] = old + listener;
    }

    public static void dispatchEvent(string type, object sender, LGameEvent e)
    {
        Action<object, LGameEvent> l;
        if (listeners.TryGetValue(type, out l) && l != null) l(sender, e);
    }
}

// Int store over PlayerPrefs; key k is kept under LMD5Code.Encode(k + "MScripts").
public static class LPlayerUtils
{
    static string Key(string key) { return LMD5Code.Encode(key + "MScripts"); }
    public static void Save(string key, int value) { PlayerPrefs.SetInt(Key(key), value); }
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(Key(key), defaultValue); }
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(Key(key)); }
}

public static class LMD5Code
{
    public static string Encode(string text) { return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text))); }
}

// Item ids of the two currencies, as ints (passed uncast to int parameters).
public static class EItemType
{
    public const int HC = 1; // diamonds
    public const int TB = 2; // coins
}

// The item and charge tables, read once from Resources/LSDK/items (tab-separated lines "item ..." and "charge ...").
static class LSDKTables
{
    internal static readonly SortedDictionary<int, LItem> Items = new SortedDictionary<int, LItem>();
    internal static readonly List<LPayItem> Charges = new List<LPayItem>();

    static LSDKTables()
    {
        TextAsset asset = Resources.Load<TextAsset>("LSDK/items");
        if (asset == null) { Debug.LogError("LSDK: Resources/LSDK/items not found"); return; }
        foreach (string raw in asset.text.Split('\n'))
        {
            string[] f = raw.TrimEnd('\r').Split('\t');
            if (f[0] == "item")
                Items[int.Parse(f[1])] = new LItem(int.Parse(f[1]), f[2], f[3], int.Parse(f[4]));
            else if (f[0] == "charge")
            {
                List<LPayReward> rewards = new List<LPayReward>();
                foreach (string r in f[4].Split(','))
                {
                    string[] p = r.Split(':');
                    rewards.Add(new LPayReward { itemId = int.Parse(p[0]), count = int.Parse(p[1]) });
                }
                Charges.Add(new LPayItem(int.Parse(f[1]), int.Parse(f[2]), float.Parse(f[3], CultureInfo.InvariantCulture), rewards.ToArray()));
            }
        }
    }
}
