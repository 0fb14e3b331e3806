/*
 * Builds the three-row objective list on the settle screen and counts the stars earned.
 * showSettleTarget resets every row, writes the texts for either an endless run or a normal
 * chapter, then reveals the rows one by one. For normal chapters, row 1 states the chapter goal,
 * and rows 2 and 3 state the time limits from levelStarsCondition[1] and [2]. getSettleTarget
 * scores the same limits into a star count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettleTarget : MonoBehaviour
{
    /// <summary>
    /// 目标
    /// </summary>
    public Transform[] targetList;
    /// <summary>
    /// 目标内容
    /// </summary>
    public Text[] targetTexts;
    /// <summary>
    /// 目标达成
    /// </summary>
    public Transform[] targetGet;


    private Color noColor;
    private Color getColor;
    private ChapterMgr.ChapterContrl chapterContrl;
    /// <summary>
    /// The unreached and reached colours are copied from the starting colours of the first two
    /// texts. They must be read here, before any method recolours those texts.
    /// </summary>
    void Awake()
    {
        noColor = new Color(targetTexts[0].color.r, targetTexts[0].color.g, targetTexts[0].color.b);
        getColor = new Color(targetTexts[1].color.r, targetTexts[1].color.g, targetTexts[1].color.b);
    }

    /// <summary>
    /// 关闭界面刷新目标展示UI
    /// </summary>
    public void showSettleTarget(bool success, bool endLess = false)
    {
        hideTransform();
        if (endLess)
        {
            ShowEndLess();
        }
        else
        {
            ShowNomalLevel(success);
        }
        //播放闭界面目标进度展示动画
        StartCoroutine(showAni());   
    }

    /// <summary>
    /// 正常关卡选择设置达标文字显示
    /// </summary>
    private void ShowNomalLevel(bool success)
    {
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        targetTexts[0].text = "1.";
        // In normal chapters, row 1 is always drawn in the reached colour, whether or not the
        // level was won; only its check mark depends on success.
        targetTexts[0].color = getColor;
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Animal_Mode:
                targetTexts[0].text += "击败" + chapterContrl.resuceAnimalModeNums + "波病毒怪";
                break;
            case ChapterTargetType.Resuce_Animal:
                targetTexts[0].text += "击败" + chapterContrl.resuceAnimalNum + "只病毒怪";
                break;
            case ChapterTargetType.Resuce_Boss:
                targetTexts[0].text += "击败" + Constant.self.GetBossName(chapterContrl.bossEnum);
                break;
            case ChapterTargetType.Limit_Time:
                targetTexts[0].text += "坚守阵地" + chapterContrl.limitTime + "秒";
                break;
            case ChapterTargetType.Reach_End:
                targetTexts[0].text += "抵达终点";
                break;
            case ChapterTargetType.FlyDistance:
                targetTexts[0].text += "抵达终点";
                break;
            case ChapterTargetType.SmashCage:
                targetTexts[0].text += "拯救" + chapterContrl.smashCageNum + "只小动物";
                break;
            default:
                break;
        }
        targetTexts[1].text = "2." + "在" + chapterContrl.levelStarsCondition[1].conditionNum + "秒内过关";
        targetTexts[2].text = "3." + "在" + chapterContrl.levelStarsCondition[2].conditionNum + "秒内过关";
        if (success)
        {
            targetGet[0].gameObject.SetActive(true);
            // Rows 2 and 3 light up independently, each when the pass time is under its own limit.
            if (Data.self.passGameUseTime < chapterContrl.levelStarsCondition[1].conditionNum)
            {
                targetGet[1].gameObject.SetActive(true);
                targetTexts[1].color = getColor;
            }
            if (Data.self.passGameUseTime < chapterContrl.levelStarsCondition[2].conditionNum)
            {
                targetGet[2].gameObject.SetActive(true);
                targetTexts[2].color = getColor;
            }
        }
    }

    /// <summary>
    /// 设置无限关卡达标文字显示
    /// </summary>
    private void ShowEndLess()
    {
        targetTexts[0].text = "1.前进" + (int)EndLessModeMgr.Instance.moveDistance + "米";
        targetTexts[1].text = "2.通过第" + EndLessModeMgr.Instance.waveNum + "站";
        // Endless rows keep the reset colour and get no check mark.
        targetTexts[2].text = "3.拯救" + 2 + "个小坏蛋";
    }

    /// <summary>
    /// 播放闭界面目标进度展示动画
    /// </summary>
    IEnumerator showAni()
    {
        // Rows appear 0.1 s apart, using Data's delay coroutine.
        targetList[0].gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.1f));
        targetList[1].gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.1f));
        targetList[2].gameObject.SetActive(true);
    }

    /// <summary>
    /// 获取目标达成情况
    /// </summary>
    public int getSettleTarget(bool success)
    {
        // Returns 0 stars on failure; otherwise 1, plus one for each limit met. Example: a pass
        // time of 40 with limits of 60 and 30 gives 2.
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        int starnum = 0;
        if (success)
        {
            starnum++;
            if (Data.self.passGameUseTime <= chapterContrl.levelStarsCondition[1].conditionNum)
            {
                starnum++;
            }
            if (Data.self.passGameUseTime <= chapterContrl.levelStarsCondition[2].conditionNum)
            {
                starnum++;
            }
        }
        return starnum;
    }

    /// <summary>
    /// 关闭界面隐藏所有模块
    /// </summary>
    void hideTransform()
    {
        // Clears check marks and rows and restores the unreached colour, so repeated calls start
        // from the same state.
        for (int i = 0; i < targetGet.Length; i++)
        {
            targetGet[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < targetList.Length; i++)
        {
            targetList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < targetList.Length; i++)
        {
            targetTexts[i].color = noColor;
        }
    }
}
