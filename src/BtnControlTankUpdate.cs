/*
 * Dispatches clicks on the tank upgrade panel's buttons to PanelTankUpdate or to its
 * tanksBtnCntrl. Start registers one shared handler on all six buttons, and the handler picks the
 * action by comparing the clicked GameObject. Clicks are ignored while panelTankUpdate.canClick is
 * false.
 */
using UnityEngine;

public class BtnControlTankUpdate : MonoBehaviour
{
    public PanelTankUpdate panelTankUpdate;
    public UnityEngine.UI.Button btnBack;
    public UnityEngine.UI.Button btnLeft;                // <<按钮
    public UnityEngine.UI.Button btnRight;               // >>按钮
    public UnityEngine.UI.Button btnUnLock;              //解锁按钮
    public UnityEngine.UI.Button btnUpLv;                //升级按钮
    public UnityEngine.UI.Button btnMaxLevel;

    void Start()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnMaxLevel.gameObject).onClick = OnButtonClick;
    }

    // 执行相应的操作
    void OnButtonClick(GameObject go)
    {
        if (!panelTankUpdate.canClick)
            return;

        // Back plays the back sound and returns. Every other button also plays the back sound in
        // the else branch and then matches one of the remaining buttons below.
        if (go == btnBack.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            panelTankUpdate.BtnBack();
            return;
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        }

        if (go == btnLeft.gameObject)
        {
            panelTankUpdate.BtnLeft();
        }
        else if (go == btnRight.gameObject)
        {
            panelTankUpdate.BtnRight();
        }
        else if (go == btnUnLock.gameObject)        //解锁
        {
            // Unlock, level-up and max-level are forwarded to tanksBtnCntrl; left and right stay
            // on the panel.
            panelTankUpdate.tanksBtnCntrl.BtnUnLock();
        }
        else if (go == btnUpLv.gameObject)          //升级
        {
            panelTankUpdate.tanksBtnCntrl.BtnUpdateLV();
        }
        else if (go == btnMaxLevel.gameObject)          //一健满级
        {
            panelTankUpdate.tanksBtnCntrl.BtnMaxLv();
        }
    }
}
