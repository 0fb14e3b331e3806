/*
 * Plays a scripted conversation: OpenPanel finds the panel through UiMgr and asks StoryDialogMgr
 * for a dialog for the chapter and path that has not been seen; if one exists the game is paused
 * and its lines are shown in order. Each line shows the speaker's role panel and animated text,
 * picked by roleType, plays its optional audio and starts an auto-advance timer; a tap first
 * finishes the text animation and the next tap advances. After the last line the panel closes,
 * unpauses and runs SetDialogEnd, which resumes the game flow that belongs to the dialog's path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelStoryDialog : MonoBehaviour {

    #region 数据参数
    /// <summary>
    /// Indexed by (int)DialogRole, so entry order must match that enum.
    /// </summary>
    public DialogTF[] dialogDetailsTF;

    [System.Serializable]
    public class DialogTF
    {
        public Transform dialogRole;            // 角色面板
        public DoDialogAni dialogText;              // 对话文字
    }


    StroyDialog stroyDialog;             // 剧情对话框
    /// <summary>
    /// -1 means no line is showing; ShowNextDialogIndex increments before use, so the first line is
    /// 0.
    /// </summary>
    int dialogListIndex = 0;             // 对话列表

    public static PanelStoryDialog self;
    public const string panelName = "PanelStoryDialog";

    /// <summary>
    /// Set when a tap has finished the text animation, so the next tap advances; reset for each new
    /// line.
    /// </summary>
    bool beChangeNext = false;


    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }

        return true;
    }

    public static bool OpenPanel(int chapterI, DialogPath dialogPath) {

        if (Data.self.isDirectStart) {      // 直接开始游戏关卡
            return false;
        }

        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel) {
                self = panel.GetComponent<PanelStoryDialog>();
            }
        }

        // Returns false for a direct start, and also when no dialog is due, in which case
        // openPanel deactivates the panel.
        return self.openPanel(chapterI, dialogPath);
    }

#endregion


    void Awake ()
    {
        self = this;
    }

    void OnEnable ()
    {
        SetInit();
    }

    // init 初始
    private void SetInit() {
        dialogListIndex = -1;
        for (int i = 0; i < dialogDetailsTF.Length; i++) {
            dialogDetailsTF[i].dialogRole.gameObject.SetActive(false);
            dialogDetailsTF[i].dialogText.gameObject.SetActive(false);
        }
    }

    // 剧情对话界面打开
    bool openPanel(int chapterI, DialogPath dialogPath)
    {
        stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath);
        if (stroyDialog != null) {
            TimeScale.SetPause(true);
            gameObject.SetActive(true);
            SetInit();
            // Marking beShow keeps StoryDialogMgr.beShowDialog from returning this dialog again
            // until its SetInit clears the marks.
            stroyDialog.beShow = true;
            ShowNextDialogIndex();
            return true;
        }
        gameObject.SetActive(false);
        return false;
    }

    void ShowNextDialogIndex() {
        dialogListIndex++;
        // Past the last line: the index goes back to -1 and the game is unpaused before the path's
        // follow-up runs.
        if (dialogListIndex >= stroyDialog.dialogList.Length) {
            dialogListIndex = -1;
            gameObject.SetActive(false);
            TimeScale.SetPause(false);
            SetDialogEnd();
        } else {
            beChangeNext = false;
            HideTransform();
            DialogDetails dialogDetails = stroyDialog.dialogList[dialogListIndex];
            dialogDetailsTF[(int)dialogDetails.roleType].dialogRole.gameObject.SetActive(true);
            dialogDetailsTF[(int)dialogDetails.roleType].dialogText.gameObject.SetActive(true);
            dialogDetailsTF[(int)dialogDetails.roleType].dialogText.SetDialogStr(dialogDetails.dialogTx);
            if (dialogDetails.dialogAudioClip) {
                SoundEffectMgr.self.SetPlayEffectAC(dialogDetails.dialogAudioClip);
            }

            StartCoroutine(showDialogDelay(dialogListIndex, dialogDetails.delaytime));
        }
    }

    System.Collections.IEnumerator showDialogDelay(int index, float delaytime) {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        if (dialogListIndex == index) {
            ShowNextDialogIndex();
        }
    }

    void HideTransform ()
    {
        for (int i = 0; i < dialogDetailsTF.Length; i++)
        {
            dialogDetailsTF[i].dialogRole.gameObject.SetActive(false);
        }
    }

    void SetDialogEnd() {
        switch (stroyDialog.dialogPath) {
            case DialogPath.Path_Null:
                break;
            case DialogPath.Path_ChapterStart:
                break;
            case DialogPath.Path_ChapterEnd:        // 关卡结束剧情显示胜利界面
                PanelGameSuccess.OpenPanel(false);
                break;
            case DialogPath.Path_FlySky:            // 飞机天空 显示飞行模式按钮
                ChapterMgr.self.ShowFlyShootModel();
                break;
            case DialogPath.Path_FlyMoveTeach:      // 飞机飞行模式移动教学
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;
            case DialogPath.Path_EndLessStart:       // 无尽开始剧情对话框结束
                // -1 makes SetShowDialogFlag match configs whose chapterI is 0.
                StoryDialogMgr.self.SetShowDialogFlag(-1);	//记录已经有对话过
                break;
        }
    }

    public void BtnTouch()
    {
        // Only an animating line on screen is completed here; otherwise, or on the tap after
        // completing, the next line is shown.
        if (!beChangeNext && dialogListIndex != -1 && dialogListIndex < stroyDialog.dialogList.Length) {
            DialogDetails dialogDetails = stroyDialog.dialogList[dialogListIndex];
            if (dialogDetailsTF[(int)dialogDetails.roleType].dialogText.showDialogAni) {
                dialogDetailsTF[(int)dialogDetails.roleType].dialogText.SetDialogOver();
                beChangeNext = true;
                return;
            }
        }
        ShowNextDialogIndex();
    }
}

[System.Serializable]
public class DialogDetails{
    public DialogRole roleType;     // 对话角色
    public string dialogTx;         // 对话内容
    public AudioClip dialogAudioClip; // 对话声音
    /// <summary>
    /// Seconds passed to Data.GameDelayTime before the line advances on its own.
    /// </summary>
    public float delaytime = 5;     // 对话时间
}
