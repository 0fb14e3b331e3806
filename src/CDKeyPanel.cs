/*
 * Lets the player type a code and pass it to AldeniaManager.GetCDKey; closing, by button or by the
 * back action, only plays a sound and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 兑换码界面：主菜单的子界面，确认后把输入的兑换码交给AldeniaManager.GetCDKey，成功时由它关闭本界面
/// </summary>
public class CDKeyPanel : MonoBehaviour
{
    /// <summary>
    /// 兑换码输入框
    /// </summary>
    public InputField cdKeyInput;

    void OnEnable()
    {
        // The entry added here is the one OnDisable removes from the end, which holds only while
        // panels close in the reverse order they opened.
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1) UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    /// <summary>
    /// 确认兑换
    /// </summary>
    public void BtnConfirm()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        AldeniaManager.GetInstance.GetCDKey(cdKeyInput.text);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);
    }
}
