/*
 * Dispatches the endless-mode panel's buttons in the same way as the normal level-goal buttons,
 * with btnEndless in place of a start button. Start hooks all five buttons to OnButtonClick. The
 * handler first checks the panel's isClick flag. It then starts the run or goes back, or forwards
 * unlock, repair and level-up to pushBtnContrl under goalPush.pushRoleShow.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlLevelGoalEndLess : MonoBehaviour
{
    public PanelLevelGoalEndLess panelLevelGoal;

    public Button btnEndless;
    public Button btnBack;
    public Button btnUnLock;
    public Button btnUpLv;
    public Button btnRepair;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(btnEndless.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnButtonClick(GameObject go)
    {
        if (panelLevelGoal.isClick == false)
        {
            return;
        }

        // The endless button plays the click sound and returns early, so the back sound below
        // plays only for the other four buttons.
        if (go == btnEndless.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);

            panelLevelGoal.BtnStart(true, true);
            return;
        }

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
