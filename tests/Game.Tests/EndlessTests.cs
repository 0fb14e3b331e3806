// Tests of the endless mode (job 26).
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessTests : GameTest
{
    const int Coin = EItemType.TB;

    static T Panel<T>(string name) where T : Component => UiMgr.self.uiCanvas.transform.Find(name).GetComponent<T>();

    static T[] Make<T>(int count) where T : Component
    {
        var list = new T[count];
        for (int i = 0; i < count; i++) list[i] = new GameObject(typeof(T).Name + i, typeof(T)).GetComponent<T>();
        return list;
    }

    [Fact]
    public void Endless_start_spends_one_heart_and_enters_endless_mode_and_without_hearts_opens_heart_tips()
    {
        Boot();
        var goal = Panel<PanelLevelGoalEndLess>(PanelLevelGoalEndLess.panelName);
        goal.btnStartTF.gameObject.AddComponent<BtnEndless>(); // the prefab's start button carries BtnEndless
        Data.self._savePlayers[0].Hp = 100; Data.self._saveFollowC[0].Hp = 100; // unhurt roles: no repair first
        // openPanel's role display needs the role model prefabs (Data.UiRole_Tank): the panel is shown as its reveal ends.
        goal.gameObject.SetActive(true);
        goal.btnStartTF.gameObject.SetActive(true);
        goal.BtnStart(true, true);
        Assert.Equal(4, Count(ItemID.G_Energy));
        Assert.True(Data.self.endlessMode);

        Data.self.endlessMode = false;
        Assert.True(LItemManager.Instance.UseItem(ItemID.G_Energy, 4, null));
        goal.BtnStart(true, true);
        Assert.False(Data.self.endlessMode);
        Assert.True(PanelHeartTips.self.gameObject.activeSelf);
    }

    [Fact]
    public void Endless_treasure_after_a_wave_pays_the_wave_coins_with_the_gold_VIP_bonus()
    {
        Boot();
        ChapterMgr.self.chapterRewardBaseCoins = 100; // inspector data: 100 coins a wave, no spread
        var box = Panel<PanelEndLessGetTreasure>(PanelEndLessGetTreasure.panelName);
        box.getRewardAni = new[] { new GameObject("coins") }; // the prefab's coin slot only
        box.rewardAnis = Make<Animator>(1); box.rewardIMG = Make<Image>(1); box.rewardNumTX = Make<Text>(1);
        box.showRewardTM = 10;
        Constant.self.gameObjImgs = new Sprite[7]; // inspector item icons
        EndLessModeMgr.Instance.Init();
        EndLessModeMgr.Instance.SetMissionOver(null);
        Assert.Equal(1, EndLessModeMgr.Instance.waveNum);
        Player.self = Scenes.Make("Player", null, false, typeof(Player)).GetComponent<Player>(); // the endless scene's player
        PanelVip.beBuyVip1 = true; // gold VIP: +5 %

        PanelEndLessGetTreasure.OpenPanel();
        Engine.Step(); Engine.Step(1.1f); Engine.Step();
        Assert.Equal(105, Count(Coin));
        Assert.Equal(105, Data.self.endLessRewardItemData[0]);
    }
}
