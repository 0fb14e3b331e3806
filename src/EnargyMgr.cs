/*
 * A persistent singleton that spends and refills the energy item: updateEnargy takes energy when
 * there is enough, and once a second Update grants the whole recovery periods that have passed
 * since a saved start time, capped at MAX_NUM.
 */
using System;
using UnityEngine;

/// <summary>
/// 体力管理: 体力即物品3(ItemID.G_Energy), 上限MAX_NUM; 开始无尽模式消耗, 低于上限时按时间恢复, 钻石购买补满.
/// </summary>
public class EnargyMgr : MonoBehaviour
{
    public static EnargyMgr self;

    [CNName("体力上限")]
    public int MAX_NUM = 5;
    [CNName("恢复1点体力的秒数")]
    public int recoverTm = 600;

    /// <summary>
    /// 上一次恢复计时的起点(低于上限时有效)
    /// </summary>
    const string SaveTimeKey = "EnargyTime";

    private float updateTm;
    private readonly float updateCD = 1f;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // 每秒检查一次恢复
        if (Time.realtimeSinceStartup < updateTm) return;
        updateTm = Time.realtimeSinceStartup + updateCD;
        RecoverEnargy();
    }

    /// <summary>
    /// 消耗体力, 不够时返回false
    /// </summary>
    public bool updateEnargy(int cost)
    {
        LItem item = LItemManager.Instance.GetItem(ItemID.G_Energy);
        // Returns false with nothing spent when the item is missing or the count is below cost.
        if (item == null || item.Count < cost) return false;
        // 从满体力降下来时开始恢复计时
        if (item.Count >= MAX_NUM) WTimeManager.SaveTime(SaveTimeKey, DateTime.Now);
        return LItemManager.Instance.UseItem(ItemID.G_Energy, cost, LogData.Get(LPayReason.Default, ItemID.G_Energy, cost));
    }

    public void AddEnargy(int num)
    {
        LItemManager.Instance.AddItem(ItemID.G_Energy, num);
    }

    /// <summary>
    /// 按离上次计时起点的时间恢复体力, 最多恢复到上限; 未满时计时起点前移已用掉的整段时间
    /// </summary>
    void RecoverEnargy()
    {
        LItem item = LItemManager.Instance.GetItem(ItemID.G_Energy);
        if (item == null || item.Count >= MAX_NUM) return;
        // With recoverTm 600 and 1500 seconds passed, num is 2; the 300 seconds left over are kept
        // by moving the start forward 1200 seconds rather than to now.
        int num = (int)(WTimeManager.GetReduceTime(SaveTimeKey).TotalSeconds / recoverTm);
        if (num <= 0) return;
        num = Mathf.Min(num, MAX_NUM - item.Count);
        AddEnargy(num);
        // Once full, the start is reset to now; it matters again only after updateEnargy spends
        // from full.
        WTimeManager.SaveTime(SaveTimeKey, item.Count >= MAX_NUM ? DateTime.Now : WTimeManager.GetTime(SaveTimeKey).AddSeconds(num * recoverTm));
    }
}
