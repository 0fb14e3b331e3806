using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The roster: choosing, upgrading and buying tanks and planes, the garage, pushed roles and trial roles.</summary>
public class RosterTests : GameTest
{
    static CostDatas Cost(PayTypeEnum type, int num, int item = 0) => new CostDatas { costType = type, costNum = num, buyItemId = (ItemEnum)item };

    static RoleCost Price(PayTypeEnum type, int num, int item = 0) => new RoleCost { buyRoleCost = Cost(type, num, item) };

    static void Add(int itemId, int count) => LItemManager.Instance.AddItem(itemId, count);

    static int Level(int itemId) => LItemManager.Instance.GetItem(itemId).Level;

    // Boots with the roster's inspector data (this test's values; not in the code) set before the main menu reads the save:
    // RoleCostData (max level 10, level n→n+1 costs 100n coins; tank 1 1000 coins, tank 2 100 diamonds or 20 fragments
    // (item 30), tanks 3 and 4 real money; plane i 500*i coins), role stats, and the art lists, colours and outlines read.
    static void BootRoster()
    {
        Boot(() =>
        {
            var rc = RoleCostData.self;
            rc.MaxLevel = 10;
            rc.maxLevelCost = Cost(PayTypeEnum.RMB, 0, 49);
            rc.upLVCost = new CostDatas[11];
            rc.tankProperty = new RoleProperty[5]; rc.planeProperty = new RoleProperty[5]; rc.buyPlaneCost = new RoleCost[5];
            for (int i = 0; i <= 10; i++) rc.upLVCost[i] = Cost(PayTypeEnum.Coin, 100 * i);
            for (int i = 0; i < 5; i++)
            {
                rc.tankProperty[i] = new RoleProperty { baseAttack = 10 + 10 * i, attackWithLevel = 2, fightMulitpleWithAttack = 2, fightMulitpleWithHp = 0.5f };
                rc.planeProperty[i] = new RoleProperty { baseAttack = 5 + 5 * i, attackWithLevel = 1 };
                rc.buyPlaneCost[i] = Price(PayTypeEnum.Coin, 500 * i);
                Data.self.PlayerPropertys[i].BaseHp = 100 + 50 * i; Data.self.PlayerPropertys[i].HpAddWithLevel = 20;
                Data.self.FollowCPropertys[i].BaseHp = 80 + 40 * i; Data.self.FollowCPropertys[i].HpAddWithLevel = 10;
            }
            rc.buyTankCost = new[] { Price(PayTypeEnum.Coin, 0), Price(PayTypeEnum.Coin, 1000), Price(PayTypeEnum.Diamond, 100),
                Price(PayTypeEnum.RMB, 0, 13), Price(PayTypeEnum.RMB, 0, 14) };
            rc.buyTankCost[2].beUseDebris = true; rc.buyTankCost[2].debrisType = (ItemEnum)30; rc.buyTankCost[2].costDedirsNum = 20;
            Constant.self.starLvImg = new Sprite[1]; Constant.self.tankDebrisImg = new Sprite[5]; Constant.self.planeDebrisImg = new Sprite[5];
            SoundEffectMgr.self.E_UI_Tank = SoundEffectMgr.self.E_UI_TankCar = SoundEffectMgr.self.E_UI_Plane = SoundEffectMgr.self.E_UI_PlaneAir = new AudioClip[5];
        });
        // The chapter map's red-packet button, as its prefab holds it (the roster screens lead to the map).
        Scenes.Wire(UiMgr.self.GetPanel(PanelSelectChapter.panelName).GetComponent<PanelSelectChapter>().btnYSQTF.gameObject.AddComponent<BtnYSQ>());
        foreach (var sort in UiMgr.self.uiCanvas.GetComponentsInChildren<SortCompent>(true))
        {
            sort.textColor = new Color[1];
            sort.sortNameUI.gameObject.AddComponent<Outline>(); sort.roleLvTX.gameObject.AddComponent<Outline>();
        }
    }

    static Transform[] Kids(Component owner, string name)
    {
        var kids = new Transform[5];
        for (int i = 0; i < 5; i++) kids[i] = Scenes.Make(name + i, owner.transform, true).transform;
        return kids;
    }

    // A role display's stands and model slots, one a role, as its prefab holds them.
    static void Stands(Component panel)
    {
        foreach (var t in panel.GetComponentsInChildren<ShowTanks>(true)) { t.uiTanks = Kids(t, "Tank"); t.tanksItem = Kids(t, "Slot"); }
        foreach (var p in panel.GetComponentsInChildren<ShowPlanes>(true)) { p.uiPlane = Kids(p, "Plane"); p.planesItems = Kids(p, "Slot"); }
    }

    static PanelSelectTank OpenTanks()
    {
        PanelMainMenu.self.BtnStart();
        return PanelSelectTank.self;
    }

    // ---- 6. Tank selection

    [Fact]
    public void Tank_selection_wraps_and_saves_the_choice_and_a_locked_tank_cannot_start()
    {
        BootRoster();
        var tanks = OpenTanks();
        tanks.BtnLeft();
        Assert.Equal(4, Data.self.curPlayerI);
        Assert.Equal(4, PlayerPrefs.GetInt("curPlayerI"));
        tanks.BtnStart(true);           // tank 4 is not owned (and offline nothing is sold): back to tank 0, no start
        Assert.Equal((0, true, false), (Data.self.curPlayerI, PanelSelectTank.bePanelActive(), PanelSelectPlane.bePanelActive()));
        tanks.BtnStart(true);
        Assert.Equal((false, true), (PanelSelectTank.bePanelActive(), PanelSelectPlane.bePanelActive()));
    }

    [Fact]
    public void Tank_selection_opens_on_the_best_owned_tank_and_backing_out_to_the_map_drops_a_locked_one()
    {
        BootRoster();
        Add(11, 1); Add(12, 1);
        Data.self.beChangeRole1 = true;  // what buying VIP2 sets
        PanelSelectTank.OpenPanel(true, false, false);
        Assert.Equal(2, Data.self.curPlayerI);
        PanelSelectTank.self.BtnRight();        // tank 3, not owned
        PanelSelectTank.self.BtnBack();
        Assert.Equal(0, Data.self.curPlayerI);
        Assert.True(PanelSelectChapter.bePanelActive());
    }

    // ---- 7, 9. Upgrade screens

    [Fact]
    public void Tank_upgrade_screen_shows_attack_and_hp_at_the_tank_level_and_the_next()
    {
        BootRoster();
        LItemManager.Instance.UpgradeItemTo(10, 3);
        OpenTanks().tanksBtnContrl.BtnLoadProperty();
        Assert.True(PanelTankUpdate.bePanelActive());
        var d = PanelTankUpdate.self.propertyDetials;
        Assert.Equal(new[] { "16", "160", "18", "180" }, new[] { d.nowAttackNum.text, d.nowWearNum.text, d.nextAttackNum.text, d.nextWearNum.text });
    }

    [Fact]
    public void Upgrade_screen_at_max_level_shows_no_next_level_and_fight_power_weighs_attack_and_hp()
    {
        BootRoster();
        LItemManager.Instance.UpgradeItemTo(10, 10);
        OpenTanks().tanksBtnContrl.BtnLoadProperty();
        var d = PanelTankUpdate.self.propertyDetials;
        Assert.Equal((true, false), (d.maxLevelTF.gameObject.activeSelf, d.roleNextTF.gameObject.activeSelf));
        Assert.Equal(30 * 2 + 300 / 2, RoleCostData.self.getRoleFight(RoleType.T_Tank, 0, 10));  // attack 10+2*10, hp 100+20*10
    }

    [Fact]
    public void Plane_upgrade_screen_shows_attack_and_hp_at_the_plane_level()
    {
        BootRoster();
        LItemManager.Instance.UpgradeItemTo(20, 2);
        OpenTanks().BtnStart(true);
        PanelSelectPlane.self.planeBtnContrl.BtnLoadProperty();
        Assert.True(PanelPlaneUpdate.bePanelActive());
        var d = PanelPlaneUpdate.self.propertyDetials;
        Assert.Equal(new[] { "7", "100", "8", "110" }, new[] { d.nowAttackNum.text, d.nowWearNum.text, d.nextAttackNum.text, d.nextWearNum.text });
    }

    // ---- 8. Plane selection

    [Fact]
    public void Plane_selection_saves_the_choice_and_only_an_owned_plane_goes_on_to_the_chapter_map()
    {
        BootRoster();
        OpenTanks().BtnStart(true);
        var planes = PanelSelectPlane.self;
        planes.BtnRight();
        Assert.Equal(1, PlayerPrefs.GetInt("curFollowCI"));
        planes.BtnStart(true);
        Assert.Equal((0, true, false), (Data.self.curFollowCI, PanelSelectPlane.bePanelActive(), PanelSelectChapter.bePanelActive()));
        planes.BtnStart(true);
        Assert.Equal((false, true), (PanelSelectPlane.bePanelActive(), PanelSelectChapter.bePanelActive()));
    }

    // ---- 10. Buying roles

    [Fact]
    public void Buying_a_tank_with_coins_spends_them_and_gives_the_tank_full_hp()
    {
        PlayerPrefs.SetInt("curPlayerI", 1);
        BootRoster();
        Add(2, 1500);
        OpenTanks().tanksBtnContrl.BtnUnLock();
        Assert.Equal(new[] { 1, 500, 170, 170 }, new[] { Count(11), Count(2), (int)Data.self._savePlayers[1].Hp, LPlayerUtils.GetInt("Player1MaxHp", 0) });
    }

    [Fact]
    public void A_purchase_takes_fragments_first_and_grants_nothing_when_the_currency_is_short()
    {
        PlayerPrefs.SetInt("curPlayerI", 2);
        BootRoster();
        Add(1, 500); Add(30, 20);
        var tanks = OpenTanks();
        tanks.tanksBtnContrl.BtnUnLock();
        Assert.Equal(new[] { 1, 0, 500 }, new[] { Count(12), Count(30), Count(1) });
        tanks.BtnLeft();                        // tank 1: 1000 coins, none held
        Engine.Step(0.4f);
        tanks.tanksBtnContrl.BtnUnLock();
        Assert.Equal(0, Count(11));
        Assert.True(PanelRMBTips.self.gameObject.activeSelf);   // the coin-pack top-up offer instead
    }

    [Fact]
    public void A_real_money_tank_is_refused_while_billing_answers_unpaid_and_granted_only_when_paid()
    {
        BootRoster();
        UiMgr.self.GetPanel(PanelBuyRoleTips.panelName).GetComponent<PanelBuyRoleTips>().headimg = new Sprite[2];  // its head art list
        PanelBuyRoleTips.OpenPanel(RoleType.T_Tank, 3);
        PanelBuyRoleTips.self.BtnBuy();
        Assert.Equal((0, true), (Count(13), PanelBuyRoleTips.self.gameObject.activeSelf));
        Payment.GetInstance.SetNextResultForTest(PayResultCode.SUCCESS);  // the LSDK stand-in's test hook: one paid answer
        PanelBuyRoleTips.self.BtnBuy();
        Assert.Equal((1, false), (Count(13), PanelBuyRoleTips.self.gameObject.activeSelf));
    }

    // ---- 11. Level-up

    [Fact]
    public void Level_up_spends_coins_and_raises_max_hp_and_hp_by_the_same_step()
    {
        BootRoster();
        Add(2, 1000);
        OpenTanks().tanksBtnContrl.BtnUpdateLV();
        Assert.Equal(new[] { 2, 900, 140, 140 }, new[] { Level(10), Count(2), (int)Data.self._savePlayers[0].MaxHp, (int)Data.self._savePlayers[0].Hp });
    }

    [Fact]
    public void Level_up_is_refused_when_short_one_click_max_is_refused_unpaid_and_a_free_upgrade_costs_nothing()
    {
        BootRoster();
        Add(2, 50);
        var btns = OpenTanks().tanksBtnContrl;
        btns.BtnUpdateLV();
        Assert.Equal(1, Level(10));
        Assert.True(PanelRMBTips.self.gameObject.activeSelf);
        btns.BtnMaxLv();
        Assert.Equal(1, Level(10));
        PanelUpdate.OpenPanel(RoleType.T_Plane, 0, true);
        PanelUpdate.self.BtnUpLv();
        Assert.Equal(2, Level(20));
        Assert.Equal(50, Count(2));
    }

    // ---- 12. Garage

    [Fact]
    public void Garage_shows_the_chosen_tank_turns_its_camera_for_the_upgrade_screen_and_switches_to_the_planes()
    {
        PlayerPrefs.SetInt("curPlayerI", 2);
        BootRoster();
        Add(12, 1);
        var garage = PanelCarport.self;
        garage.camerachange.leftRightTime = 0.2f;  // the camera's turn time (inspector)
        var tanks = OpenTanks();
        Assert.Equal((true, false), (garage.tankCarport.gameObject.activeSelf, garage.planeCarport.gameObject.activeSelf));
        Assert.Equal(new[] { false, false, true, false, false }, System.Array.ConvertAll(garage.tankCarport.uiRoles, r => r.gameObject.activeSelf));
        Assert.NotNull(garage.tankCarport.rolesItem[2].GetComponentInChildren<UiRole>());
        tanks.tanksBtnContrl.BtnLoadProperty();
        Engine.Step(0.3f);
        Assert.Equal(317f, garage.camerachange.cameraTF.eulerAngles.y, 1);    // yaw -43
        PanelTankUpdate.self.BtnBack();
        Engine.Step(0.3f);
        Assert.Equal(303f, garage.camerachange.cameraTF.eulerAngles.y, 1);    // back to -57
        tanks.BtnStart(true);
        Assert.Equal((RoleType.T_Plane, false, true), (garage.curShwoType, garage.tankCarport.gameObject.activeSelf, garage.planeCarport.gameObject.activeSelf));
    }

    // ---- 13. Pushed roles

    [Fact]
    public void Level_goal_pushes_the_highest_unowned_tank_and_unlocking_it_there_makes_it_the_choice()
    {
        BootRoster();
        AldeniaManager.GetInstance.bePopRole = true;  // the server's switch (off offline)
        try
        {
            Add(12, 1); Add(13, 1); Add(14, 1); Add(2, 1000);
            ChapterMgr.self.chaptersCtrl = new[] { new ChapterMgr.ChapterContrl() };  // the chapter table (inspector)
            Stands(UiMgr.self.GetPanel(PanelLevelGoal.panelName));
            PanelLevelGoal.OpenPanel(0);
            Frames(3);
            var push = PanelLevelGoal.self.goalPush.pushRoleShow;
            Assert.Equal((RoleType.T_Tank, 1), (push.roleType, push.roleI));
            push.pushBtnContrl.BtnUnLock();
            Assert.Equal((1, 1), (Count(11), PlayerPrefs.GetInt("curPlayerI")));
            Assert.Equal(4, push.roleI);    // all owned now: the highest below max level
        }
        finally { AldeniaManager.GetInstance.bePopRole = false; }
    }

    [Fact]
    public void Settle_push_is_the_current_role_without_the_switch_else_a_plane_every_third_chapter_and_unlocking_switches_to_it()
    {
        BootRoster();
        var role = Data.self.getSettlePushRole(1);
        Assert.Equal((RoleType.T_Tank, 0), (role.roleType, role.roleI));
        AldeniaManager.GetInstance.bePopRole = true;
        try
        {
            role = Data.self.getSettlePushRole(3);
            Assert.Equal((RoleType.T_Plane, 4), (role.roleType, role.roleI));
            Add(2, 2000);
            var settle = UiMgr.self.GetPanel(PanelGameFail.panelName).GetComponent<PanelGameFail>().settleBtnContrl;
            settle.showSettleBtn(role.roleType, role.roleI, false);
            settle.BtnUnLock();
            Assert.Equal((1, 4), (Count(24), Data.self.curFollowCI));
        }
        finally { AldeniaManager.GetInstance.bePopRole = false; }
    }

    // ---- 14. Trial roles

    [Fact]
    public void Trial_offer_counts_each_offer_and_is_not_made_for_the_current_tank_or_again_once_owned()
    {
        BootRoster();
        var show = UiMgr.self.GetPanel(PanelTryUseRole.panelName).GetComponent<PanelTryUseRole>().roleShowPanelTF;
        show.tanksTF = Kids(show, "Tank"); show.planesTF = Kids(show, "Plane");  // its role showcase, as the prefab holds it
        for (int n = 1; n <= 2; n++)
        {
            PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false);  // as the tutorial and the chapter bosses offer tank 4
            Assert.True(PanelTryUseRole.bePanelActive() && show.tanksTF[4].gameObject.activeSelf);
            Assert.Equal(n, LPlayerUtils.GetInt("Player4beTry", 0));
            PanelTryUseRole.self.exitPanel();
        }
        Add(14, 1);
        PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false);
        PanelTryUseRole.OpenPanel(RoleType.T_Tank, 0, false, false);
        Assert.False(PanelTryUseRole.bePanelActive());
        Assert.Equal(2, LPlayerUtils.GetInt("Player4beTry", 0));
    }

    [Fact]
    public void A_trial_tank_takes_no_damage_and_the_chosen_tank_returns_when_the_level_closes()
    {
        BootRoster();
        var tank = Scenes.Make("Tank", null, false, typeof(Player)).GetComponent<Player>();  // a tank as its prefab gives it
        tank.maxHp = tank.curHp = 100;
        tank.SetReceiveAttack(10, Vector3.zero, false, HurtType.NON);
        Assert.Equal(90, tank.curHp);
        tank.IsShiYong = true;
        tank.SetReceiveAttack(10, Vector3.zero, false, HurtType.NON);
        Assert.Equal(90, tank.curHp);
        GamePanel.OpenPanel();
        Data.self.tryLastPlayerI = 0;   // what the trial swap (CreatNewPlayer) records when tank 4 drops in
        Data.self.curPlayerI = 4;
        GamePanel.ClosePanel();
        Assert.Equal((0, -1), (Data.self.curPlayerI, Data.self.tryLastPlayerI));
    }
}
