/*
 * Counts flown distance each frame until it reaches the selected chapter's targetDis. It publishes
 * the rounded value in FlyShootModel.showDis and then flags the win once.
 */
using UnityEngine;

public class ReachEndFlyMode : MonoBehaviour
{
    private float targetDis;//目标距离
    private float curDis;//当前距离

    public float speed = 5;//飞机飞行速度  初始倍率为5  这边设定只是关卡引导配置

    private bool isReachEnd;//是否到达终点

    public float accelerate = 3f;//加速倍数
    private int lastDis;



    private void Start()
    {
        isReachEnd = false;

        targetDis = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].targetDis;

        lastDis = 0;

        //如果不是以终点为关卡类型，报错
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType != ChapterTargetType.FlyDistance)
        {
            // This only logs; the distance count still runs for other chapter types.
            Debug.LogError("把FlyEnemyWave上面的ReachEndFlyMode删掉");
        }
    }


    private void Update()
    {
        if (isReachEnd)
        {
            return;
        }

        // Acceleration triples the rate: speed 5 at deltaTime 0.02 adds 0.1 per frame, or 0.3
        // while accelerating.
        curDis += Tool.deltaTime * (FlyShootModel.self.isAccelerate?3:1) * speed;

        FlyShootModel.self.showDis = Mathf.RoundToInt(curDis);


        if (lastDis != FlyShootModel.self.showDis)
        {
            lastDis = FlyShootModel.self.showDis;
        }

        // The rounded value is compared, so with targetDis 100 a curDis of 99.6 already counts as
        // reached.
        if (FlyShootModel.self.showDis>=targetDis)
        {
            isReachEnd = true;

            //悬空现象
            Data.self.isGameWin = true;
            //正常游戏内获胜
            if (Data.self.isDirectStart==false)
            {
                GamePanel.self.showGameWin();
            }
            //教学直接进入
            else
            {
                Debug.Log("胜利了");
            }

        }
    }

}
