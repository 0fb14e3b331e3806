/*
 * Computes and animates the end-of-level reward row. GetRewardData or GetRewardDataOnEndLess must
 * fill gameItems first, because showDetials reads those amounts. showDetials then pops in each
 * non-zero reward with staggered tweens. gameItems gets two entries in Awake, one per reward slot.
 * GetRewardData also grants its rewards; GetRewardDataOnEndLess does not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettleReward : MonoBehaviour
{

    /// <summary>
    /// 奖励预制件
    /// </summary>
    [Header("展示奖励UI")]
    public Transform[] rewardItems;

    /// <summary>
    /// 奖励图片
    /// </summary>
    [Header("展示奖励的图标")]
    public Image[] rewardImgs;

    /// <summary>
    /// 奖励数量
    /// </summary>
    [Header("展示奖励的数量")]
    public Text[] rewardNums;

    /// <summary>
    /// 粒子奖励动画特效
    /// </summary>
    [Header("展示获得奖励特效")]
    public Transform[] particles;

    [NonSerialized]
    public GameItemData[] gameItems;

    void Awake()
    {
        gameItems = new GameItemData[2];

        for (int i = 0; i < gameItems.Length; i++)
        {
            gameItems[i] = new GameItemData();
        }
    }

    /// <summary>
    /// 获得关卡通关奖励数据
    /// </summary>
    public void GetRewardData()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (i == 0)
            {
                gameItems[0].itemNum = ChapterMgr.self.getChapterRewardCoins(Data.self.selectChapterI);

                // The VIP bonus is in percent: 5 for the first VIP, 10 for the second, 15 with
                // both. Example: 200 coins with both gives 200 + 200*15/100 = 230. Integer
                // division drops fractions, so 33 coins with 5% gives 34.
                int vipAddRate = 0;
                if (PanelVip.beBuyVip1)
                {
                    vipAddRate += 5;
                }
                if (PanelVip.beBuyVip2)
                {
                    vipAddRate += 10;
                }
                if(vipAddRate != 0)
                {
                    gameItems[0].itemNum += gameItems[0].itemNum * vipAddRate / 100;
                }
                gameItems[0].itemEnum = ItemEnum.Coin;
            }
            else if (i == 1)
            {
                gameItems[1].itemNum = ChapterMgr.self.getChapterRewardDiamond(Data.self.selectChapterI);
                gameItems[1].itemEnum = ItemEnum.Diamond;
            }

            // Zero or negative amounts are neither shown nor granted, and showDetials keeps their
            // slot hidden.
            if (gameItems[i].itemNum > 0)
            {
                rewardNums[i].text = "x" + gameItems[i].itemNum;
                LItemManager.Instance.AddItem((int)gameItems[i].itemEnum, gameItems[i].itemNum);
            }
        }
    }

    /// <summary>
    /// 获得无尽关卡奖励
    /// </summary>
    public void GetRewardDataOnEndLess()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            // Only the amount is set; itemEnum is left as it was and nothing is added to the
            // inventory here.
            gameItems[i].itemNum = Data.self.endLessRewardItemData[i];
            if (Data.self.endLessRewardItemData[i] > 0)
            {
                rewardNums[i].text = "x" + Data.self.endLessRewardItemData[i];
            }
            
        }
    }

    public float showDetials()
    {
        hideTransform();
        float showDalayTM = 0;
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (gameItems[i].itemNum > 0)
            {
                rewardItems[i].gameObject.SetActive(true);
                // Starts near zero scale so ShowInitAni can grow it in.
                rewardItems[i].localScale = new Vector3(0.01f, 0.01f, 0.01f);
                StartCoroutine(ShowInitAni(showDalayTM, i));

                // Each shown reward starts 0.15 s after the previous one. The return value is the
                // running total, e.g. 0.3 for two rewards, which callers can use to wait for the
                // row.
                showDalayTM += 0.15f;
            }
        }
        return showDalayTM;

    }


    /// <summary>
    /// 界面打开显示奖励动画
    /// </summary>
    IEnumerator ShowInitAni(float delaytime, int index)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));

        particles[index].gameObject.SetActive(true);
        // The scale overshoots to 1.2, settles to 0.9, then rests at 1.0, taking 0.35 s in total.
        // SetUpdate(true) makes each tween ignore Time.timeScale, so it still runs while time is
        // scaled to zero.
        rewardItems[index].DOScale(1.2f, 0.2f).OnComplete(delegate
        {
            rewardItems[index].DOScale(0.9f, 0.1f).OnComplete(delegate
            {
                rewardItems[index].DOScale(1.0f, 0.05f).SetUpdate(true);
            }).SetUpdate(true);
        }).SetUpdate(true);
    }

    /// <summary>
    /// 关闭界面隐藏所有模块
    /// </summary>
    void hideTransform()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
            particles[i].gameObject.SetActive(false);
        }
    }


}
