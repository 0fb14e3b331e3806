using System;

using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

///中文面板设置 使用说明。

///直接在需要中文显示的字段上加上 [CNName("label")] 即可。

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class CNName : PropertyAttribute
{
    public bool showSaveLoadBtn;
    public string cnName = string.Empty;
    public bool enable = true;

    public CNName(string name, bool showSaveLoadBtn = false)
    {
        this.cnName = name;
        this.showSaveLoadBtn = showSaveLoadBtn;
    }


}
