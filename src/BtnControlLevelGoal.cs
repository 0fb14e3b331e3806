/*
 * Routes clicks from the five level-goal buttons to the panel and to its role push controls. Start
 * points every button at the one OnButtonClick handler, which compares the clicked object with
 * each button to choose the action.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlLevelGoal : MonoBehaviour
{
    public PanelLevelGoal panelLevelGoal;

    public Button btnStart;
    public Button btnBack;
    public Button btnUnLock;
    public Button btnUpLv;
    public Button btnRepair;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
    }

    private void OnButtonClick(GameObject go)
    {
        // While the panel's isClick flag is false, every click is dropped and nothing happens, not
        // even the sound.
        if (panelLevelGoal.isClick == false)
        {
            return;
        }

        if (go == btnStart.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);

            panelLevelGoal.BtnStart(true, true);
            return;
        }

        // Every button other than start plays the back sound, and it plays before the match below
        // is checked.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            panelLevelGoal.BtnBack();
        }
        else if (go == btnUnLock.gameObject)
        {
            panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnUnLock();
        }
        else if (go == btnRepair.gameObject)
        {
            panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnRepair();
        }
        else if (go == btnUpLv.gameObject)
        {
            panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnUpLv();
        }
    }

}
