/*
 * Drives the roster screens through their button handlers after Boot, then checks the state those
 * handlers leave behind: Data.self fields, PlayerPrefs and LPlayerUtils keys, and item counts and
 * levels in LItemManager. Most tests reach tank selection through OpenTanks, and reach plane
 * selection by starting with an owned tank. Tests that need another starting tank write curPlayerI
 * before Boot so that the boot reads it. Tests that turn on AldeniaManager's bePopRole turn it off
 * again in a finally block, so later tests still see it off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The roster: choosing, upgrading and buying tanks and planes, the garage, pushed roles and trial roles.</summary>
public class RosterTests : GameTest
{
    /// <summary>
    /// Item ids of the two currencies, used with Add and Count to give and read coins and diamonds.
    /// </summary>
    const int Diamond = EItemType.HC, Coin = EItemType.TB;

    /// <summary>
    /// Grants items straight through LItemManager, so coins, diamonds, fragments and whole roles
    /// can be given without going through a shop.
    /// </summary>
    static void Add(int itemId, int count) => LItemManager.Instance.AddItem(itemId, count);

    /// <summary>
    /// Upgrade level of a stored item; in a fresh save, tank 0's item starts at level 1.
    /// </summary>
    static int Level(int itemId) => LItemManager.Instance.GetItem(itemId).Level;

    /// <summary>
    /// Tank selection is reached through the main menu's start button; the returned instance is the
    /// panel that button opened.
    /// </summary>
    static PanelSelectTank OpenTanks()
    {
        PanelMainMenu.self.BtnStart();
        return PanelSelectTank.self;
    }

    // ---- Tank selection

    [Fact]
    public void Tank_selection_a_swipe_left_of_over_100_pixels_shows_the_next_tank_and_a_shorter_one_nothing()
    {
        Boot();
        var swipe = OpenTanks().slideEventTrigger;
        // The drag starts from the centre of the screen, and each step below moves the pointer on
        // from where it last stopped.
        var at = new Vector2(Screen.width / 2, Screen.height / 2);
        Input.PressPointer(at);
        Frames(1);
        swipe.SetBeginDrag(null);
        foreach (var (dx, tank) in new[] { (-60, 0), (-150, 1) }) // each drag event's move from the last
        {
            Input.MovePointer(at += new Vector2(dx, 0));
            Frames(1);
            swipe.SetDrag(null);
            // A 60-pixel move keeps tank 0; a 150-pixel move passes the 100-pixel threshold and
            // shows tank 1.
            Assert.Equal(tank, Data.self.curPlayerI);
        }
        Input.ReleasePointer();
    }

    [Fact]
    public void Tank_selection_wraps_and_saves_the_choice_and_a_locked_tank_cannot_start()
    {
        Boot();
        var tanks = OpenTanks();
        // Left from tank 0 wraps to the last tank, index 4.
        tanks.BtnLeft();
        Assert.Equal(4, Data.self.curPlayerI);
        // The choice is saved under curPlayerI straight away, before any start.
        Assert.Equal(4, PlayerPrefs.GetInt("curPlayerI"));
        tanks.BtnStart(true);           // tank 4 is not owned (and offline nothing is sold): back to tank 0, no start
        Assert.Equal((0, true, false), (Data.self.curPlayerI, PanelSelectTank.bePanelActive(), PanelSelectPlane.bePanelActive()));
        // Back on the owned tank 0, start moves on to plane selection.
        tanks.BtnStart(true);
        Assert.Equal((false, true), (PanelSelectTank.bePanelActive(), PanelSelectPlane.bePanelActive()));
    }

    [Fact]
    public void Tank_selection_opens_on_the_best_owned_tank_and_backing_out_to_the_map_drops_a_locked_one()
    {
        Boot();
        // Role2_T and Role3_T are tanks 1 and 2, so tanks 0 to 2 are owned.
        Add(ItemID.Role2_T, 1); Add(ItemID.Role3_T, 1);
        Data.self.beChangeRole1 = true;  // what buying VIP2 sets
        PanelSelectTank.OpenPanel(true, false, false);
        // The panel opens on index 2, the highest owned tank.
        Assert.Equal(2, Data.self.curPlayerI);
        PanelSelectTank.self.BtnRight();        // tank 3, not owned
        // Backing out while the unowned tank 3 shows resets the choice to tank 0 and goes on to
        // the chapter map.
        PanelSelectTank.self.BtnBack();
        Assert.Equal(0, Data.self.curPlayerI);
        Assert.True(PanelSelectChapter.bePanelActive());
    }

    // ---- Upgrade screens

    [Fact]
    public void Tank_upgrade_screen_shows_attack_and_hp_at_the_tank_level_and_the_next()
    {
        Boot();
        LItemManager.Instance.UpgradeItemTo(ItemID.Role1_T, 3);
        OpenTanks().tanksBtnContrl.BtnLoadProperty();
        Assert.True(PanelTankUpdate.bePanelActive());
        var d = PanelTankUpdate.self.propertyDetials;
        // At level 3, attack is 10 + 2 x 3 = 16 and hp is 100 + 20 x 3 = 160; the next column
        // shows level 4, which is 18 and 180.
        Assert.Equal(new[] { "16", "160", "18", "180" }, new[] { d.nowAttackNum.text, d.nowWearNum.text, d.nextAttackNum.text, d.nextWearNum.text });
    }

    [Fact]
    public void Upgrade_screen_at_max_level_shows_no_next_level_and_fight_power_weighs_attack_and_hp()
    {
        Boot();
        LItemManager.Instance.UpgradeItemTo(ItemID.Role1_T, 10);
        OpenTanks().tanksBtnContrl.BtnLoadProperty();
        var d = PanelTankUpdate.self.propertyDetials;
        // At level 10 the max-level label shows and the next-level block hides.
        Assert.Equal((true, false), (d.maxLevelTF.gameObject.activeSelf, d.roleNextTF.gameObject.activeSelf));
        // Fight power is attack x 2 plus hp / 2, which is 60 + 150 = 210 here.
        Assert.Equal(30 * 2 + 300 / 2, RoleCostData.self.getRoleFight(RoleType.T_Tank, 0, 10));  // attack 10+2*10, hp 100+20*10
    }

    [Fact]
    public void Plane_upgrade_screen_shows_attack_and_hp_at_the_plane_level()
    {
        Boot();
        LItemManager.Instance.UpgradeItemTo(ItemID.Role1_P, 2);
        // Starting with the owned tank 0 opens plane selection, where the plane buttons are.
        OpenTanks().BtnStart(true);
        PanelSelectPlane.self.planeBtnContrl.BtnLoadProperty();
        Assert.True(PanelPlaneUpdate.bePanelActive());
        var d = PanelPlaneUpdate.self.propertyDetials;
        // Plane 0 at level 2 shows attack 7 and hp 100, and level 3 shows 8 and 110: each level
        // adds 1 attack and 10 hp.
        Assert.Equal(new[] { "7", "100", "8", "110" }, new[] { d.nowAttackNum.text, d.nowWearNum.text, d.nextAttackNum.text, d.nextWearNum.text });
    }

    // ---- Plane selection

    [Fact]
    public void Plane_selection_saves_the_choice_and_only_an_owned_plane_goes_on_to_the_chapter_map()
    {
        Boot();
        OpenTanks().BtnStart(true);
        var planes = PanelSelectPlane.self;
        // Right moves to plane 1 and saves it under curFollowCI.
        planes.BtnRight();
        Assert.Equal(1, PlayerPrefs.GetInt("curFollowCI"));
        // Plane 1 is not owned, so start resets the choice to plane 0 and stays on plane
        // selection.
        planes.BtnStart(true);
        Assert.Equal((0, true, false), (Data.self.curFollowCI, PanelSelectPlane.bePanelActive(), PanelSelectChapter.bePanelActive()));
        // With plane 0 chosen, start opens the chapter map.
        planes.BtnStart(true);
        Assert.Equal((false, true), (PanelSelectPlane.bePanelActive(), PanelSelectChapter.bePanelActive()));
    }

    // ---- Buying roles

    [Fact]
    public void Buying_a_tank_with_coins_spends_them_and_gives_the_tank_full_hp()
    {
        PlayerPrefs.SetInt("curPlayerI", 1);
        Boot();
        Add(Coin, 1500);
        OpenTanks().tanksBtnContrl.BtnUnLock();
        // Tank 1 costs 1000 coins, which leaves 500; its hp is set to the level-1 maximum of 170,
        // and the same value is saved under Player1MaxHp.
        Assert.Equal(new[] { 1, 500, 170, 170 }, new[] { Count(ItemID.Role2_T), Count(Coin), (int)Data.self._savePlayers[1].Hp, LPlayerUtils.GetInt("Player1MaxHp", 0) });
    }

    [Fact]
    public void A_purchase_takes_fragments_first_and_grants_nothing_when_the_currency_is_short()
    {
        PlayerPrefs.SetInt("curPlayerI", 2);
        Boot();
        Add(Diamond, 500); Add(ItemID.SuiPian_RoleT_3, 20);
        var tanks = OpenTanks();
        tanks.tanksBtnContrl.BtnUnLock();
        // Twenty fragments are enough for tank 2, so all of them are spent and the 500 diamonds
        // are left untouched.
        Assert.Equal(new[] { 1, 0, 500 }, new[] { Count(ItemID.Role3_T), Count(ItemID.SuiPian_RoleT_3), Count(Diamond) });
        tanks.BtnLeft();                        // tank 1: 1000 coins, none held
        Engine.Step(0.4f);
        tanks.tanksBtnContrl.BtnUnLock();
        // Without coins nothing is granted.
        Assert.Equal(0, Count(ItemID.Role2_T));
        Assert.True(PanelRMBTips.self.gameObject.activeSelf);   // the coin-pack top-up offer instead
    }

    [Fact]
    public void A_real_money_tank_is_refused_while_billing_answers_unpaid_and_granted_only_when_paid()
    {
        Boot();
        // Tank index 3, whose item is Role4_T, is the one charged through billing.
        PanelBuyRoleTips.OpenPanel(RoleType.T_Tank, 3);
        PanelBuyRoleTips.self.BtnBuy();
        // The first charge is answered unpaid, so no tank is granted and the offer stays open.
        Assert.Equal((0, true), (Count(ItemID.Role4_T), PanelBuyRoleTips.self.gameObject.activeSelf));
        Payment.GetInstance.SetNextResultForTest(PayResultCode.SUCCESS);  // the LSDK stand-in's test hook: one paid answer
        PanelBuyRoleTips.self.BtnBuy();
        // The paid answer grants the tank and closes the offer.
        Assert.Equal((1, false), (Count(ItemID.Role4_T), PanelBuyRoleTips.self.gameObject.activeSelf));
    }

    // ---- Level-up

    [Fact]
    public void Level_up_spends_coins_and_raises_max_hp_and_hp_by_the_same_step()
    {
        Boot();
        Add(Coin, 1000);
        OpenTanks().tanksBtnContrl.BtnUpdateLV();
        // Going from level 1 to 2 costs 100 coins; max hp rises from 120 to 140, and hp rises by
        // the same 20, to 140.
        Assert.Equal(new[] { 2, 900, 140, 140 }, new[] { Level(ItemID.Role1_T), Count(Coin), (int)Data.self._savePlayers[0].MaxHp, (int)Data.self._savePlayers[0].Hp });
    }

    [Fact]
    public void Level_up_is_refused_when_short_one_click_max_is_refused_unpaid_and_a_free_upgrade_costs_nothing()
    {
        Boot();
        Add(Coin, 50);
        var btns = OpenTanks().tanksBtnContrl;
        btns.BtnUpdateLV();
        Assert.Equal(1, Level(ItemID.Role1_T));
        // Short of coins, the level stays at 1 and the top-up offer opens instead.
        Assert.True(PanelRMBTips.self.gameObject.activeSelf);
        // One-click max goes through billing, which answers unpaid here, so the level stays at 1.
        btns.BtnMaxLv();
        Assert.Equal(1, Level(ItemID.Role1_T));
        // The last argument opens the upgrade as a free one: plane 0 rises to level 2 while the 50
        // coins stay.
        PanelUpdate.OpenPanel(RoleType.T_Plane, 0, true);
        PanelUpdate.self.BtnUpLv();
        Assert.Equal(2, Level(ItemID.Role1_P));
        Assert.Equal(50, Count(Coin));
    }

    // ---- Garage

    [Fact]
    public void Garage_shows_the_chosen_tank_turns_its_camera_for_the_upgrade_screen_and_switches_to_the_planes()
    {
        PlayerPrefs.SetInt("curPlayerI", 2);
        Boot();
        Add(ItemID.Role3_T, 1);
        var garage = PanelCarport.self;
        var tanks = OpenTanks();
        // On tank selection the garage shows the tank stand and hides the plane stand.
        Assert.Equal((true, false), (garage.tankCarport.gameObject.activeSelf, garage.planeCarport.gameObject.activeSelf));
        // Of the five tank models, only the chosen tank 2 is active.
        Assert.Equal(new[] { false, false, true, false, false }, System.Array.ConvertAll(garage.tankCarport.uiRoles, r => r.gameObject.activeSelf));
        Assert.NotNull(garage.tankCarport.rolesItem[2].GetComponentInChildren<UiRole>());
        tanks.tanksBtnContrl.BtnLoadProperty();
        // The camera turns over time; after 0.6 s it has reached the upgrade screen's -43 degrees,
        // which eulerAngles reports as 360 - 43 = 317.
        Engine.Step(0.6f);
        Assert.Equal(317f, garage.camerachange.cameraTF.eulerAngles.y, 1);    // yaw -43
        // Leaving the upgrade screen turns the camera back; -57 degrees reads as 360 - 57 = 303.
        PanelTankUpdate.self.BtnBack();
        Engine.Step(0.6f);
        Assert.Equal(303f, garage.camerachange.cameraTF.eulerAngles.y, 1);    // back to -57
        // Starting with the owned tank switches the garage over to the plane models.
        tanks.BtnStart(true);
        Assert.Equal((RoleType.T_Plane, false, true), (garage.curShwoType, garage.tankCarport.gameObject.activeSelf, garage.planeCarport.gameObject.activeSelf));
    }

    // ---- Pushed roles

    [Fact]
    public void Level_goal_pushes_the_highest_unowned_tank_and_unlocking_it_there_makes_it_the_choice()
    {
        Boot();
        AldeniaManager.GetInstance.bePopRole = true;  // the server's switch (off offline)
        try
        {
            // Tanks 2, 3 and 4, plus the starting tank 0, are owned, so only tank 1 is left for
            // the push; 1000 coins pay for it.
            Add(ItemID.Role3_T, 1); Add(ItemID.Role4_T, 1); Add(ItemID.Role5_T, 1); Add(Coin, 1000);
            PanelLevelGoal.OpenPanel(0);
            Frames(3);
            var push = PanelLevelGoal.self.goalPush.pushRoleShow;
            Assert.Equal((RoleType.T_Tank, 1), (push.roleType, push.roleI));
            push.pushBtnContrl.BtnUnLock();
            // Unlocking from the push also selects the tank, so curPlayerI becomes 1.
            Assert.Equal((1, 1), (Count(ItemID.Role2_T), PlayerPrefs.GetInt("curPlayerI")));
            Assert.Equal(4, push.roleI);    // all owned now: the highest below max level
        }
        finally { AldeniaManager.GetInstance.bePopRole = false; }
    }

    [Fact]
    public void Settle_push_is_the_current_role_without_the_switch_else_a_plane_every_third_chapter_and_unlocking_switches_to_it()
    {
        Boot();
        // With the switch off, the settle push is the current role, tank 0.
        var role = Data.self.getSettlePushRole(1);
        Assert.Equal((RoleType.T_Tank, 0), (role.roleType, role.roleI));
        AldeniaManager.GetInstance.bePopRole = true;
        try
        {
            // With the switch on, chapter 3 pushes a plane, here plane 4.
            role = Data.self.getSettlePushRole(3);
            Assert.Equal((RoleType.T_Plane, 4), (role.roleType, role.roleI));
            // 2000 coins cover plane 4.
            Add(Coin, 2000);
            var settle = UiMgr.self.GetPanel(PanelGameFail.panelName).GetComponent<PanelGameFail>().settleBtnContrl;
            settle.showSettleBtn(role.roleType, role.roleI, false);
            settle.BtnUnLock();
            // Role5_P is plane 4; unlocking it from the settle buttons also makes it the chosen
            // plane.
            Assert.Equal((1, 4), (Count(ItemID.Role5_P), Data.self.curFollowCI));
        }
        finally { AldeniaManager.GetInstance.bePopRole = false; }
    }

    // ---- Trial roles

    [Fact]
    public void Trial_offer_counts_each_offer_and_is_not_made_for_the_current_tank_or_again_once_owned()
    {
        Boot();
        var show = UiMgr.self.GetPanel(PanelTryUseRole.panelName).GetComponent<PanelTryUseRole>().roleShowPanelTF;
        // Each of the two offers of tank 4 adds one to Player4beTry, so the count reads 1 and then
        // 2.
        for (int n = 1; n <= 2; n++)
        {
            PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false);  // as the tutorial and the chapter bosses offer tank 4
            Assert.True(PanelTryUseRole.bePanelActive() && show.tanksTF[4].gameObject.activeSelf);
            Assert.Equal(n, LPlayerUtils.GetInt("Player4beTry", 0));
            PanelTryUseRole.self.exitPanel();
        }
        // Role5_T is tank 4. Once it is owned it is no longer offered, and tank 0, the current
        // tank, is not offered either, so the count stays at 2.
        Add(ItemID.Role5_T, 1);
        PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false);
        PanelTryUseRole.OpenPanel(RoleType.T_Tank, 0, false, false);
        Assert.False(PanelTryUseRole.bePanelActive());
        Assert.Equal(2, LPlayerUtils.GetInt("Player4beTry", 0));
    }
}
