/*
 * Holds the story dialog configs and tracks which have been seen in two ways: beShow on each
 * config for the current session, and beShowDialogFlag, saved in PlayerPrefs by array index.
 * beShowDialog returns the first config matching the one-based chapter and path that is neither
 * flagged nor shown. Awake creates a zeroed flag array, so GetDialogFlag must run after it to load
 * saved records.
 */
using UnityEngine;

public class StoryDialogMgr : MonoBehaviour {

    public static StoryDialogMgr self;

    [Header("对话配置信息")]
    public StroyDialog[] storyDialog;

    public static int[] beShowDialogFlag;

    void Awake ()
    {
        self = this;

        // Flags are keyed by array position, so reordering the configs changes which saved record
        // belongs to which dialog.
        beShowDialogFlag = new int[storyDialog.Length];
    }

    public StroyDialog beShowDialog(int chapterI, DialogPath dialogPath) {

        if ( InitSet.self.beCancleDialog) {
            WDebug.WLog("屏蔽剧情对话");
            return null;
        }

        chapterI++;
        WDebug.WLog("显示剧情对话当前对话位置：" + chapterI);

        for (int i = 0; i < storyDialog.Length; i++) {
            if (chapterI == storyDialog[i].chapterI && dialogPath == storyDialog[i].dialogPath && beShowDialogFlag[i] == 0 && !storyDialog[i].beShow) {
                WDebug.WLog("当前对话还未进行过读取当前对话");
                return storyDialog[i];
            }
        }
        WDebug.WLog("当前对话已经进行过不必二次读取");
        return null;
    }

    /// <summary>
    /// 重新开始初始化数据
    /// </summary>
    public void SetInit()
    {
        for (int i = 0; i < storyDialog.Length; i++) {
            storyDialog[i].beShow = false;
        }
    }

    /// <summary>
    /// 设置剧情对话以及显示
    /// </summary>
    /// <param name="chapterI">end为-1，不是end+1</param>
    public void SetShowDialogFlag(int chapterI)
    {
        for (int i = 0; i < storyDialog.Length;i++)
        {
            // The +1 matches the increment in beShowDialog; only dialogs shown this session and
            // not marked BeShowAgain are saved as seen.
            if (chapterI + 1 == storyDialog[i].chapterI  && storyDialog[i].beShow && !storyDialog[i].BeShowAgain)
            {	//开始剧情写入1无尽开始对话剧情不需要写入数据因为之前没读取过
                beShowDialogFlag[i] = 1;
            }
        }
        SaveDialogFlag();		//设置成功保存设置数据
    }

    /// <summary>
    /// 保存对话记录
    /// </summary>
    public static void SaveDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            PlayerPrefs.SetInt("beShowDialogFlag"+i, beShowDialogFlag[i]);
        }
    }

    /// <summary>
    /// 获取数据保存的对话记录
    /// </summary>
    public static void GetDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length;i++)
        {
            // GetInt returns 0 for a missing key, so a dialog with no saved record counts as
            // unseen.
            beShowDialogFlag[i] = PlayerPrefs.GetInt("beShowDialogFlag" + i);
        }
    }
}
