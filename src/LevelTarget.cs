/*
 * Fills the goal panel for the chapter in Data.self.selectChapterI. showDetials writes a goal
 * sentence into targetTX, chosen by the chapter's target type, and then shows or hides the coin
 * and diamond reward icons by the rewards ChapterMgr reports for that chapter.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/*
 * 显示游戏战斗关卡目标组件
 */

public class LevelTarget : MonoBehaviour
{
    [CNName("显示关卡目标UI", false)]
    public Text targetTX;
    [CNName("展示关卡钻石奖励UI", false)]
    public Transform rewardDiamondTF;
    [CNName("展示关卡金币奖励UI", false)]
    public Transform rewardCoinsTF;

    public void showDetials()
    {
        showLevelTarget(); 
        showChapterReward();
    }

    private void showLevelTarget()
    {
        // The chapter comes from Data.self.selectChapterI, not from an argument, so the selection
        // must be set before showDetials runs.
        ChapterMgr.ChapterContrl csChapter = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        // A target type with no matching case leaves targetTX showing its earlier text.
        switch (csChapter.chapterType)
        {
            case ChapterTargetType.Resuce_Animal_Mode:      //模式营救小动物关卡(现已废除)
                targetTX.text = "击败" + csChapter.resuceAnimalModeNums + "波病毒怪";
                break;
            case ChapterTargetType.Resuce_Animal:       //营救小动物关卡(现已废除)
                targetTX.text = "击败" + csChapter.resuceAnimalNum + "只病毒怪";
                break;
            case ChapterTargetType.Resuce_Boss:      //营救BOSS关卡
                targetTX.text = "击败" + Constant.self.GetBossName(csChapter.bossEnum);
                break;
            case ChapterTargetType.Limit_Time:      //限时守护
                targetTX.text = "坚守阵地" + csChapter.limitTime + "秒";
                break;
            case ChapterTargetType.Reach_End:    //终点模式
                targetTX.text = "抵达终点";
                break;
            case ChapterTargetType.FlyDistance:    //飞行关卡
                targetTX.text = "抵达终点";
                break;
            case ChapterTargetType.SmashCage:    //破坏笼子关卡
                targetTX.text = "拯救" + csChapter.smashCageNum + "只小动物";
                break;
        }
    }

    private void showChapterReward()
    {
        // An icon shows only for a reward above zero; a chapter with 0 coins hides the coin icon.
        rewardCoinsTF.gameObject.SetActive(ChapterMgr.self.getChapterRewardCoins(Data.self.selectChapterI) > 0);
        rewardDiamondTF.gameObject.SetActive(ChapterMgr.self.getChapterRewardDiamond(Data.self.selectChapterI) > 0);
    }
}
