using UnityEngine;

/// <summary>
/// 盘子动画
/// </summary>
public class TableWarAni : MonoBehaviour
{
    /// <summary>
    /// 碎裂结束
    /// </summary>
    public void OnPanZiBrokeEnd()
    {
        WDebug.WLog("盘子碎裂结束");
    }
}
