/*
 * Routes clicks on the tank-selection panel's buttons to PanelSelectTank or to its tanksBtnContrl.
 * Start gives every button the same OnButtonClick handler through EventTriggerListener, and the
 * handler works out which button was pressed by comparing the clicked GameObject with each field.
 * OnEnable shows or hides the treasure button each time the panel becomes active. All clicks are
 * dropped while panelSelectTank.canClick is false, which is how the panel blocks input during its
 * animations.
 */
using UnityEngine;

public class BtnControlSelectTank : MonoBehaviour
{
    public PanelSelectTank panelSelectTank;
    public UnityEngine.UI.Button           btnBack;
    public UnityEngine.UI.Button           btnStart;
    public UnityEngine.UI.Button           btnLeft;
    public UnityEngine.UI.Button           btnRight;
    public UnityEngine.UI.Button           btnFindTreasure;
    public UnityEngine.UI.Button btnVip;

    [CNName("解锁角色按钮")]
    public UnityEngine.UI.Button           btnUnLock;       // 解锁按钮

    public UnityEngine.UI.Button           btnRepair;
    public UnityEngine.UI.Button           btnUpgrade;
    public UnityEngine.UI.Button btnMaxLevel;

    void Start()
    {
        // All ten buttons share one handler and are told apart only by GameObject identity, so a
        // new button has to be registered here and matched in OnButtonClick.
        EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnFindTreasure.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpgrade.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVip.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnMaxLevel.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        // This runs on every enable, so a change to InitSet.self.BeDisappearLottery shows up the
        // next time the panel opens; when btnFindTreasure is unassigned, both branches skip it.
        if (btnFindTreasure && InitSet.self.BeDisappearLottery)
            btnFindTreasure.gameObject.SetActive(false);
        else if (btnFindTreasure)
            btnFindTreasure.gameObject.SetActive(true);
    }

    // 执行相应的操作
    void OnButtonClick(GameObject go)
    {
        if (!panelSelectTank.canClick)
            return;

        // Start plays the click sound and returns at once. Every other button takes the else
        // branch, plays the back sound, and then falls into the matching chain below.
        if (go == btnStart.gameObject)
        {
           
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            panelSelectTank.BtnStart(true);
            return;
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        }
        if (go == btnBack.gameObject)
        {
            panelSelectTank.BtnBack();
        }
        else if (go == btnLeft.gameObject)
        {
            panelSelectTank.BtnLeft();
        }
        else if (go == btnRight.gameObject)
        {
            panelSelectTank.BtnRight();
        }
        else if (go == btnFindTreasure.gameObject)
        {
            panelSelectTank.BtnFindTreasure();
        }
        else if (go == btnUnLock.gameObject)        //解锁
        {
            // Unlock, repair, upgrade and max-level actions go to the panel's tanksBtnContrl;
            // back, left, right, treasure and VIP go to the panel itself.
            panelSelectTank.tanksBtnContrl.BtnUnLock();
        }
        else if (go == btnRepair.gameObject)        //修复
        {
            panelSelectTank.tanksBtnContrl.BtnRepair();
        }
        else if (go == btnUpgrade.gameObject)       //升级
        {
            // The upgrade button calls BtnLoadProperty rather than a method named for upgrading.
            panelSelectTank.tanksBtnContrl.BtnLoadProperty();
        }
        else if (go == btnVip.gameObject)//VIP
        {
            panelSelectTank.BtnVip();
        }
        else if (go == btnMaxLevel.gameObject)       //一键满级
        {
            panelSelectTank.tanksBtnContrl.BtnMaxLv();
        }
    }
}
