// Tests of the endless mode, in the start program's "EndLessMode" scene: three stations, each a last room.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndlessTests : GameTest
{
    const int Coin = EItemType.TB;

    // The endless goal panel once its reveal, a long frame in it, has shown the start button.
    static PanelLevelGoalEndLess Goal()
    {
        Boot();
        PanelSelectChapter.OpenPanel(true);
        PanelSelectChapter.self.BtnEndLessGoal();
        Engine.Step();
        Engine.Step(1f);
        Frames(10);
        Assert.True(PanelLevelGoalEndLess.self.btnStartTF.gameObject.activeSelf);
        return PanelLevelGoalEndLess.self;
    }

    // The endless mode started from its goal panel and entered; the first station's room entered: its enemy.
    static Enemy FirstStation()
    {
        Goal().BtnStart(true, true);
        Frames(70);
        LevelTests.Enter();
        var room = GameObject.Find("Station0").GetComponentInChildren<EnemyCreat>();
        LevelTests.Hit(room, Player.self);
        Frames(3);
        return Assert.IsType<Enemy>(Assert.Single(room.biontCreated));
    }

    static void Kill(Enemy enemy)
    {
        enemy.SetReceiveAttack(9999, Vector3.zero, false);
        enemy.ShowDead(); // the death animation's end (an animation event)
        Frames(3);
    }

    [Fact]
    public void Endless_start_spends_a_heart_and_a_cleared_station_pays_its_treasure_with_the_gold_VIP_bonus()
    {
        var enemy = FirstStation();
        Assert.Equal(4, Count(ItemID.G_Energy));
        Assert.Equal("EndLessMode", SceneManager.GetActiveScene().name);
        Assert.True(Data.self.endlessMode && GamePanel.bePanelActive());
        PanelVip.beBuyVip1 = true; // gold VIP: +5 %
        Assert.Equal(110, enemy.maxHp); // 100 + 10 x enemy level 1 (the start level, +1 a wave)
        Kill(enemy);
        Assert.Equal(1, EndLessModeMgr.Instance.waveNum);
        Engine.Steps(2, 1f); // the win banner
        Assert.True(PanelEndLessGetTreasure.bePanelActive());
        Engine.Steps(4, 1f); // the chest shows, opens, pays 100 coins a wave
        Assert.Equal(105, Count(Coin));
        Assert.Equal(105, Data.self.endLessRewardItemData[0]);
    }

    [Fact]
    public void After_the_first_stations_treasure_the_supply_panel_repairs_the_tank_to_full_HP_for_its_coin_price()
    {
        var enemy = FirstStation();
        PlayerPrefs.SetInt("BeHasRepairFree", 1); // the one free repair was had
        LItemManager.Instance.AddItem(Coin, 3000);
        Player.self.SetReceiveAttack(12, Vector3.zero, false); // 108 of 120, the plane's full: above half on average, 3000 coins
        Assert.Equal("", Errors(() =>
        {
            Kill(enemy);
            Engine.Steps(8, 1f); // the win banner, the treasure pays its 100 and closes
            Assert.True(PanelSupply.bePanelActive());
            var supply = PanelSupply.self;
            Assert.True(supply.ShowRepairWord.activeSelf);
            Frames(40); // its intro clip (a second) plays through while the game is paused
            Assert.Equal(0f, Time.timeScale);
            Assert.True(supply.BtnRepairTF.gameObject.activeSelf); // its buttons show
            Click(supply.btnRepair); // and 1.2 s on: the repair clip has ended
            Assert.Equal(100, Count(Coin)); // the treasure's 100 left
            Assert.Equal((120, 120), (Player.self.curHp, (int)Data.self._savePlayers[0].Hp));
            Assert.False(PanelSupply.bePanelActive());
        }));
    }

    [Fact]
    public void Endless_start_without_hearts_opens_heart_tips()
    {
        var goal = Goal();
        Assert.True(LItemManager.Instance.UseItem(ItemID.G_Energy, 5, null));
        goal.BtnStart(true, true);
        Assert.False(Data.self.endlessMode);
        Assert.True(PanelHeartTips.self.gameObject.activeSelf);
    }

    [Fact]
    public void Endless_pause_its_back_and_the_tips_OK_open_the_settle_whose_back_returns_to_tank_selection()
    {
        Click(Goal().GetComponent<BtnControlLevelGoalEndLess>().btnEndless);
        Frames(70);
        LevelTests.Enter();
        var hud = GamePanel.self;
        Click(hud.pauseObj.transform);
        Click(hud.stopPanel.Find("BtnBack"));
        Click(hud.backMainMenuTip.GetComponent<BackMainMenuTip>().btnOK);
        Assert.True(PanelEndLessSettle.bePanelActive());
        Engine.Steps(5, 1f); // its reveal
        var back = PanelEndLessSettle.self.GetComponent<BtnControlEndLessSettle>().btnBack;
        Assert.Equal(1, Loads(() => { Click(back); Click(back); Frames(70); })); // a double tap: one return
        Assert.Equal("Clear", SceneManager.GetActiveScene().name);
        Assert.True(PanelSelectTank.bePanelActive());
        Assert.False(PanelEndLessSettle.bePanelActive());
    }
}
