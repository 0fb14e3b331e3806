/*
 * Shows the chapter's start goal. ShowTaskStart activates the panel, plays the target sound and
 * hides every target group. It then enables the one group matching chapterType, with its number or
 * boss image, and fills the text slots from taskWords. Update hides the panel once the animator's
 * current state has played through.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskStart : MonoBehaviour
{

    /// <summary>
    /// Inspector row tying a target type to its text lines. For Resuce_Boss, the lines are read in
    /// pairs, one pair per boss.
    /// </summary>
    [System.Serializable]
    public class TaskWord
    {
        public ChapterTargetType chapterType;
        public string[] taskwords;
    }



    public TaskShow taskShow;
    public Animator myAnimator;

    public Text[] taskWordTX;


    public Transform task_ResuceBoss;
    public Transform task_SaveCage;
    public Transform task_ResuceAnimalWave;
    public Transform task_ResuceAnimals;
    public Transform task_LimitTime;
    public Transform task_ReachEnd;



    #region 图片信息
    public Image resuceBossImg;

    public SpriteNumber saveCageNum;
    public SpriteNumber resuceAnimalWaveNum;
    public SpriteNumber resuceAnimalsNum;
    public SpriteNumber limitTimeNum;


    public TaskWord[] taskWords;


    #endregion

    void Update()
    {
        if (myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            gameObject.SetActive(false);
        }
    }

    #region 方法

    //所有需要的设定都在这个方法内实现
    public void ShowTaskStart(ChapterMgr.ChapterContrl chapterContrl)
    {
        gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TargetApp);
        HideTransform();
        // A type without a case leaves every group hidden but still gets its text lines.
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Boss:
                task_ResuceBoss.gameObject.SetActive(true);
                // The sprite is indexed by the boss enum value, so resuceBossImg needs a sprite
                // for each boss used.
                resuceBossImg.sprite = taskShow.resuceBossImg[(int)chapterContrl.bossEnum];
                break;
            case ChapterTargetType.Resuce_Animal_Mode:
                task_ResuceAnimalWave.gameObject.SetActive(true);
                resuceAnimalWaveNum.setNumber(chapterContrl.resuceAnimalModeNums);
                break;
            case ChapterTargetType.Resuce_Animal:
                task_ResuceAnimals.gameObject.SetActive(true);
                resuceAnimalsNum.setNumber(chapterContrl.resuceAnimalNum);
                break;
            case ChapterTargetType.Limit_Time:
                task_LimitTime.gameObject.SetActive(true);
                //去掉小数
                limitTimeNum.setNumber((int)chapterContrl.limitTime);
                break;
            case ChapterTargetType.Reach_End:
                task_ReachEnd.gameObject.SetActive(true);
                break;
			// FlyDistance reuses the Reach_End group.
			case ChapterTargetType.FlyDistance:
				task_ReachEnd.gameObject.SetActive(true);
				break;
            case ChapterTargetType.SmashCage:
                task_SaveCage.gameObject.SetActive(true);
                saveCageNum.setNumber(chapterContrl.smashCageNum);
                break;
        }

        ShowTaskWord(chapterContrl);
    }

    private void HideTransform()
    {
        task_ResuceBoss.gameObject.SetActive(false);

        task_ResuceAnimalWave.gameObject.SetActive(false);
        task_ResuceAnimals.gameObject.SetActive(false);

        task_SaveCage.gameObject.SetActive(false);
        task_LimitTime.gameObject.SetActive(false);
        task_ReachEnd.gameObject.SetActive(false);

    }
    #endregion

    private void ShowTaskWord(ChapterMgr.ChapterContrl chapterContrl)
    {
        for (int i = 0; i < taskWords.Length; i++)
        {
            if (chapterContrl.chapterType == taskWords[i].chapterType)
            {


                // Each slot gets a line, or is hidden when the row has fewer lines than there are
                // slots.
                for (int j = 0; j < taskWordTX.Length; j++)
                {
                    if (j < taskWords[i].taskwords.Length)
                    {
                        if (chapterContrl.chapterType == ChapterTargetType.Resuce_Boss)
                        {
                            int ll = (int)chapterContrl.bossEnum * 2 + j;
                            if (ll >= taskWords[i].taskwords.Length)
                            {
                                ll = 0;
                            }
                            taskWordTX[j].text = taskWords[i].taskwords[ll];
                        }
                        else
                        {
                            taskWordTX[j].text = taskWords[i].taskwords[j];
                        }
                        taskWordTX[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        taskWordTX[j].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
