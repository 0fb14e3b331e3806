using UnityEngine;
using System;

/// <summary>
/// 剧情对话数据
/// </summary>
[Serializable]
public class StroyDialog
{
    /// <summary>
    /// 对话在哪一关展示，如果为0，表示初始展示。
    /// </summary>
    [CNName("对话在哪一关展示", false)]
    public int chapterI;

    /// <summary>
    /// 对话显示位置：上下
    /// </summary>
    [CNName("对话显示位置", false)]
    public DialogPath dialogPath;

    /// <summary>
    /// 对话内容列表
    /// </summary>
    public DialogDetails[] dialogList;

    /// <summary>
    /// 标记：是否需要的多次展示
    /// </summary>
    [CNName("是否需要的多次展示", false)]
    public bool BeShowAgain;

    /// <summary>
    /// 这个对话已经展示过了
    /// </summary>
    [NonSerialized]
    public bool beShow;
}
