/*
 * Holds one back action for a panel root, set by SetBtnBack and run by the back button. Until an
 * action is set, the button does nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面根节点上的返回控制：保存界面的返回方法，供返回按钮调用
/// （返回键栈由界面自己压入UiMgr.PanelAction，这里不再压入，免得重复）
/// </summary>
public class UIMgrControl : MonoBehaviour
{
    Action btnBack;

    public void SetBtnBack(Action back)
    {
        btnBack = back;
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void BtnBack()
    {
        if (btnBack != null) btnBack();
    }
}
