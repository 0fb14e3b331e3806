/*
 * Hub for the in-game announcement widgets. OnEnable hides all of them, and the methods show the
 * start target, wave tips, the endless wave banner, the win animation and the reward-role tip.
 * Wins branch on Data.self.endlessMode: endless wins open the treasure panel, while chapter wins
 * may show a gift or VIP offer before the success panel.
 */
using UnityEngine;
using System.Collections;
using System;

public class TaskShow : MonoBehaviour
{

    public TaskStart taskStart;
    public TaskTip taskTip;
    public GameWinAni winAni;
    public TaskEndLessWave taskEndLessWave;
    public GameObject taskEndLessStart;
    public TipRewardRole tipRewardRole;

    public GameWinAni endLessWinAni;//无尽模式的胜利提示

    public Sprite[] resuceBossImg;



    void OnEnable()
    {
        winAni.gameObject.SetActive(false);
        taskStart.gameObject.SetActive(false);
        taskTip.gameObject.SetActive(false);
        taskEndLessWave.gameObject.SetActive(false);
        taskEndLessStart.gameObject.SetActive(false);
        tipRewardRole.gameObject.SetActive(false);
        endLessWinAni.gameObject.SetActive(false);
    }


    /// <summary>
    /// Index into E_EndlessSuccess, advanced before each play and wrapped to 0. With three clips
    /// the order is 1, 2, 0, 1.
    /// </summary>
    int soundidnex;

    public void setStartTask()
    {
        if (Data.self.endlessMode)
        {

            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TargetApp);
            taskEndLessStart.SetActive(true);
        }
        else
        {
            ChapterMgr.ChapterContrl mChapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
            taskStart.ShowTaskStart(mChapterContrl);
        }


    }

    public void showAnimalWavesNear(int wavenums, int maxwave)
    {
        taskTip.showTaskTip(wavenums, maxwave);
    }



    public void SetEndLessWaveStart(int num)
    {
        // Wave 1 waits 6.5 seconds before showing the banner. Later waves pass a delay of 0.
        StartCoroutine(ShowEndLessWave(num == 1 ? 6.5f : 0, num));

    }

    IEnumerator ShowEndLessWave(float delay, int num)
    {
        yield return new WaitForSeconds(delay);
        taskEndLessWave.SetShowEndLessWave(num);
    }

    public void showGameWinAni()
    {
        if (Data.self.endlessMode)
        {


            soundidnex++;
            if (soundidnex >= SoundEffectMgr.self.E_EndlessSuccess.Length)
            {
                soundidnex = 0;
            }
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_EndlessSuccess[soundidnex]);
            endLessWinAni.showWinAni(() =>
            {
                PanelEndLessGetTreasure.OpenPanel();
            });
        }
        else
        {
            // Int Random.Range(0, 1) always returns 0, so the first E_Pass_Level clip plays every
            // time.
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Pass_Level[UnityEngine.Random.Range(0, 1)]);
            winAni.showWinAni(() =>
            {
                // The callback runs after the animation ends. If the game panel has closed or the
                // game is over by then, nothing opens.
                if (!GamePanel.bePanelActive() || Data.self.isGameOver)
                {
                    return;
                }
                #region  右上角免费角色  第1关， 第3关

                //第1、3关，判断玩是否有弹出限时免费的钥匙
                if (Data.self.selectChapterI == 0 || Data.self.selectChapterI == 2)
                {
                    // Indices 0 and 2 are chapters 1 and 3. Opening an offer returns early, so
                    // PanelGameSuccess is not opened from here in that case.
                    if (ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment)
                    {
                        if (!PanelGiftRole1CJ.CheckBuy())
                        {
                            PanelGiftRole1CJ.OpenPanel(true, null, null);
                            return;
                        }
                    }
                }
                #endregion


                #region  第5关，判断玩是否有购买特权
                // Chapter 5 opens the VIP diamond panel under the same gate when the second VIP
                // tier is unowned.
                if (Data.self.selectChapterI == 4)
                {
                    if (ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment)
                    {
                        if (!PanelVip.beBuyVip2)
                        {
                            PanelVip_Diamond.OpenPanel(false, null);
                            return;
                        }
                    }
                }
                #endregion

                PanelGameSuccess.OpenPanel(false);
            });
        }
    }

    public void ShowTipRewardRole()
    {
        if (tipRewardRole)
        {
            tipRewardRole.SetShowTipRewardRole();
        }

    }

}
