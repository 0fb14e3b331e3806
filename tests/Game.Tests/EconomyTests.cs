// Tests of the economy jobs: stamina, cards, partners, shop, real-money prompts, VIP, gift box,
// month card, the offline SDK services, step logging, direct level start, the calculator and the SDK item bookkeeping.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from GameTest's Boot (one starts a scene without it), drives panels and
/// managers through their own methods or simulated taps and clicks, then checks item counts read
/// with Count and which panels are open; the asserts expect a boot to leave zero coins and
/// diamonds.
/// </summary>
public class EconomyTests : GameTest
{
    /// <summary>
    /// The item ids these tests pass to Count, AddItem and UseItem.
    /// </summary>
    const int Diamond = EItemType.HC, Coin = EItemType.TB;

    /// <summary>
    /// Finds the named panel directly under UiMgr's canvas and returns its component; an unknown
    /// name gives a null Transform, so the test fails with a NullReferenceException.
    /// </summary>
    static T Panel<T>(string name) where T : Component => UiMgr.self.uiCanvas.transform.Find(name).GetComponent<T>();

    /// <summary>
    /// A second boot after Engine.Reset, used by the tests that check a flag or count saved before
    /// is read back.
    /// </summary>
    static void Restart() { Engine.Reset(); Boot(); }

    [Fact]
    public void Stamina_refills_one_heart_a_period_and_buying_the_rest_costs_diamonds_only_when_they_suffice()
    {
        Boot();
        Assert.True(EnargyMgr.self.updateEnargy(3)); // 5 -> 2, the refill clock starts
        // Backdates the refill clock by one period plus five seconds, so the next one-second step
        // recovers exactly one heart: 2 + 1 = 3.
        WTimeManager.SaveTime("EnargyTime", DateTime.Now.AddSeconds(-EnargyMgr.self.recoverTm - 5));
        Engine.Step(1.1f);
        Assert.Equal(3, Count(ItemID.G_Energy));

        PanelHeartTips.OpenPanel();
        var tips = PanelHeartTips.self;
        tips.BtnBuy(); // 2 hearts for 20 diamonds, none held
        Assert.Equal(3, Count(ItemID.G_Energy));
        // The refused buy leaves the hearts as they were and opens the real-money prompt instead.
        Assert.True(PanelRMBTips.bePanelActive());
        LItemManager.Instance.AddItem(Diamond, 25);
        tips.BtnBuy();
        // With 25 diamonds the buy goes through: hearts 3 + 2 = 5, diamonds 25 - 20 = 5.
        Assert.Equal(5, Count(ItemID.G_Energy));
        Assert.Equal(5, Count(Diamond));
    }

    [Fact]
    public void Cards_the_first_win_drops_the_chapter_card_once_and_its_reward_is_claimed_in_the_card_panel()
    {
        Boot();
        var sp = UDataSupport.Instance; // DataBaseManager reads the card table and the save
        Frames(1); // CardDataManager.Start sorts fixed and random cards
        Data.self.selectChapterI = 0;
        // Card 1001 is dropped for chapter 0; the second call must give anything else or null
        // (hence ?.), so the drop happens only once.
        Assert.Equal(1001, MyDataSup.GetCardInGameDone(sp).id);
        Assert.NotEqual(1001, MyDataSup.GetCardInGameDone(sp)?.id);

        PanelMainMenu.self.BtnStart();
        PanelSelectTank.self.ShowCardPanel();
        var panel = Panel<CardPanel2>(CardPanel2.PanelName);
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(1001, CardPanel2.CurShowCardID);
        Assert.True(panel.rewardBtn.activeSelf);
        panel.GetCardReward();
        // Claiming the reward from an empty purse gives 10 diamonds and 1000 coins, and the reward
        // button hides.
        Assert.Equal(10, Count(Diamond));
        Assert.Equal(1000, Count(Coin));
        Assert.True(MyDataSup.GetCardData(sp, 1001).IsGetReward);
        Assert.False(panel.rewardBtn.activeSelf);
    }

    [Fact]
    public void Cards_a_tap_on_the_shown_card_opens_its_info_and_a_swipe_moves_to_the_next_card_and_back()
    {
        Boot();
        PanelMainMenu.self.BtnStart();
        PanelSelectTank.self.ShowCardPanel();
        var panel = Panel<CardPanel2>(CardPanel2.PanelName);
        var centre = new Vector2(Screen.width / 2, Screen.height / 2);
        // The tap near the right edge must not open the card's info; the tap at the centre must,
        // for the shown card 1001.
        Tap(new Vector2(Screen.width - 20, centre.y)); // near the edge, then its click
        panel.ShowCardInfo();
        Assert.False(UiMgr.self.IsPanelOpen(CardInfoPanel.PanelName));
        Tap(centre);
        panel.ShowCardInfo();
        Assert.True(UiMgr.self.IsPanelOpen(CardInfoPanel.PanelName));
        Assert.Equal(1001, CardInfoPanel.curCardId);

        foreach (var (dx, card) in new[] { (-200, 1002), (200, 1001) }) // left to the next card, right back
        {
            // Press, move 200 px sideways, release, with a frame after the press and after the
            // move; the panel's BeginDrag and EndDrag are called by hand around them.
            Input.PressPointer(centre);
            Frames(1);
            panel.BeginDrag();
            Input.MovePointer(centre + new Vector2(dx, 0));
            Frames(1);
            Input.ReleasePointer();
            panel.EndDrag();
            Assert.Equal(card, CardPanel2.CurShowCardID);
            Engine.Steps(3, 0.2f); // the slide and its pause
        }
    }

    [Fact]
    public void Partners_a_tap_on_a_rescued_partners_model_collects_its_coins_per_minute_up_to_its_limit()
    {
        Boot();
        var sp = UDataSupport.Instance;
        MyDataSup.SetGetPartner(sp, 2001); // rescued, as Squirrel does
        MyDataSup.SetGetPartner(sp, 2003); // and the third, past one not rescued
        // The partner's collection clock is saved under its name followed by
        // PartnerDataManager.SaveTimeKey.
        string clock = MyDataSup.GatPartnerName(sp, 2001) + PartnerDataManager.SaveTimeKey;
        PanelMainMenu.self.BtnStart();
        // Opening the partner panel must log no errors.
        Assert.Equal("", Errors(PanelSelectTank.self.ShowPartnerPanel));
        Assert.True(UiMgr.self.IsPanelOpen(PartnerPanel.PanelName));
        var partner = PartnerPort.self.partnerObjList[0].GetComponent<Partner>(); // the tapped model
        Assert.True(partner.gameObject.activeInHierarchy);
        Assert.False(PartnerPort.self.partnerObjList[1].activeSelf); // not rescued: not shown

        // Thirty minutes since the last collection, so the next frame shows the coin icon.
        WTimeManager.SaveTime(clock, DateTime.Now.AddMinutes(-30));
        Frames(1);
        Assert.True(partner.showCoinObj.activeSelf); // coins to collect
        var model = Camera.main.WorldToScreenPoint(partner.transform.position);
        Tap(model + new Vector3(Screen.width / 8, 0)); // beside the model
        Assert.Equal(0, Count(Coin));
        Tap(model); // on it
        Assert.Equal(300, Count(Coin)); // 30 minutes x 10
        Assert.False(partner.showCoinObj.activeSelf);
        partner.CollectCoin();
        Assert.Equal(300, Count(Coin)); // under a minute since: nothing
        WTimeManager.SaveTime(clock, DateTime.Now.AddHours(-2));
        partner.CollectCoin();
        // Two hours would be 120 x 10 = 1200 coins; the cap gives 600, so 300 + 600 = 900.
        Assert.Equal(900, Count(Coin)); // capped at 600
    }

    [Fact]
    public void Shop_gold_tab_spends_diamonds_then_adds_coins_and_refuses_when_short()
    {
        Boot();
        PanelGameShop.OpenPanel();
        var shop = PanelGameShop.self;
        Assert.True(shop.goldScrollView.gameObject.activeSelf);
        // The first gold item costs 10 diamonds and gives 1000 coins; with no diamonds it is
        // refused and the prompt opens; with 15 it leaves 5.
        Click(shop.goldScrollView.btnBuyTF[0]);
        Assert.Equal(0, Count(Coin));
        Assert.True(PanelRMBTips.bePanelActive());

        LItemManager.Instance.AddItem(Diamond, 15);
        Click(shop.goldScrollView.btnBuyTF[0]);
        Assert.Equal(5, Count(Diamond));
        Assert.Equal(1000, Count(Coin));
    }

    [Fact]
    public void Real_money_prompts_and_packs_grant_nothing_while_billing_answers_unpaid()
    {
        Boot();
        PanelGameShop.OpenPanel();
        var shop = PanelGameShop.self;
        Click(shop.goldScrollView.btnBuyTF[1]); // 30000 coins for 6 yuan
        shop.BtnDiamond();
        Click(shop.diamondScrollView.btnBuyTF[1]); // 180 diamonds for 12 yuan
        shop.BtnGift();
        Click(shop.giftScrollView.btnBuyTF[0]);

        PayResultCode answer = PayResultCode.SUCCESS;
        // The callback records the pay result; starting it at SUCCESS shows the cancel code really
        // came back. 53 is the 12-yuan pay point, as the month-card test also reads it.
        PanelRMBTips.OpenPanel(53, 3, r => answer = r); // offline: the prompt asks first
        Assert.Contains("12</size>元购买<size=40>180</size>钻石", PanelRMBTips.self.promptText.text);
        // Pressing buy while offline ends with the cancel code and closes the prompt.
        Click(PanelRMBTips.self.btnBuy);
        Assert.Equal(PayResultCode.取消支付, answer);
        Assert.False(PanelRMBTips.bePanelActive());

        bool granted = false;
        PanelGiftNoNormal.OpenPanel(50, RoleType.T_Tank, 0, () => granted = true);
        PanelGiftNoNormal.self.BtnBuy();
        // The unpaid buy leaves the pack panel open, its grant callback is never run, and the QGLW
        // pack stays unbought.
        Assert.True(PanelGiftNoNormal.bePanelActive());
        Panel<PanelGiftQGLW>(PanelGiftQGLW.panelName).BtnBuy();
        Assert.False(granted || PanelGiftQGLW.beBuyGiftQGLW);
        Assert.Equal(0, Count(Diamond));
        Assert.Equal(0, Count(Coin));
    }

    [Fact]
    public void Gift_pack_first_opening_is_free_then_its_paid_part_grants_nothing_unpaid()
    {
        Boot();
        PanelGiftYSQ.OpenPanel();
        PanelGiftYSQ.self.BtnBuy(); // the free part: 500 coins and 10 diamonds
        Assert.Equal(500, Count(Coin));
        Assert.Equal(10, Count(Diamond));
        // The free part sets the flag that makes the next press the paid part.
        Assert.True(Data.self.beGiftYSQPayment);
        PanelGiftYSQ.self.BtnBuy(); // the paid part: billing answers unpaid
        Assert.Equal(500, Count(Coin));
        Assert.True(PanelGiftYSQ.self.gameObject.activeSelf);
    }

    [Fact]
    public void Vip_gold_is_granted_only_by_a_paid_charge_and_its_flag_survives_a_restart()
    {
        Boot();
        var vip = Panel<PanelVip>(PanelVip.panelName);
        vip.BtnVIP1(); // unpaid
        Assert.False(PanelVip.beBuyVip1);
        Assert.False(GameDataSave.BeHas(RoleType.T_Plane, 1));
        Assert.Equal(0, Count(Diamond));

        Payment.GetInstance.SetNextResultForTest(PayResultCode.SUCCESS); // the LSDK stand-in's test hook: this one charge is paid
        vip.BtnVIP1();
        Assert.True(PanelVip.beBuyVip1);
        Assert.True(GameDataSave.BeHas(RoleType.T_Plane, 1));
        // The paid VIP1 charge grants 20 diamonds, the VIP1 item and plane 1.
        Assert.Equal(20, Count(Diamond));
        Assert.Equal(1, Count(ItemID.VIP1));
        vip.BtnVIP1(); // bought already: no second charge
        Assert.Equal(20, Count(Diamond));

        Restart();
        Assert.True(PanelVip.beBuyVip1);
        // Only the bought VIP1 flag comes back after the restart; VIP2 stays unbought.
        Assert.False(PanelVip.beBuyVip2);
    }

    [Fact]
    public void Gift_box_parses_the_server_string_and_opens_the_offer_not_bought_once()
    {
        Boot();
        ShowGiftBox.self.GetShowGiftBoxData("5_2_100_1,2_2_100_1,"); // at tank select: QGLW pack, then gold VIP; 100 %, once each; a trailing comma
        // Set after parsing, so at tank select the QGLW pack is passed over and the gold VIP panel
        // opens in its place.
        PanelGiftQGLW.beBuyGiftQGLW = true; // the pack is bought already
        Assert.True(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank));
        Assert.True(PanelVip_Gold.self.gameObject.activeSelf);
        Assert.False(PanelGiftQGLW.self != null && PanelGiftQGLW.self.gameObject.activeSelf);
        Assert.False(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank)); // its one showing is spent
        // The string had no entry for the settle path.
        Assert.False(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle));
        ShowGiftBox.self.GetShowGiftBoxData("11_2_100_1"); // the red packet at tank select
        // A new string brings a new one-time offer, and the YSQ panel opens.
        Assert.True(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank));
        Assert.True(PanelGiftYSQ.self != null && PanelGiftYSQ.self.gameObject.activeSelf);
    }

    [Fact]
    public void Month_card_offline_gets_no_callback_and_only_charges_inside_the_price_range_count()
    {
        Boot();
        Engine.Step(1.1f); // InitMonth runs a second after Awake
        var month = MonthGiftManager.self;
        Assert.Equal(new[] { 0, 0 }, month.MonthRange); // the offline server range "0,0"
        // With the offline range 0,0 no pay point counts as a month charge, and the SDK shows no
        // month-gift info.
        Assert.False(month.isMonthCharge(53));
        Assert.False(AldeniaManager.GetInstance.GetIsShowMonthGiftInfo(53));
        month.MonthRange = new[] { 10, 12 }; // a server range
        Assert.True(month.isMonthCharge(53) && month.isMonthCharge(49)); // 12 and 10 yuan
        Assert.False(month.isMonthCharge(51) || month.isMonthCharge(52)); // 18 and 2 yuan
        // Checking the range charges nothing.
        Assert.Equal(0, Count(Diamond));
        Assert.Equal(0, Count(Coin));
    }

    [Fact]
    public void Account_and_channel_services_answer_offline_no_channel_no_login()
    {
        Boot();
        var sdk = AldeniaManager.GetInstance;
        // Offline, each of these answers false: no internet, no channel, no forced validation, no
        // licence display.
        Assert.False(sdk.GetIsHaveInternet() || sdk.JudgeChannel() || sdk.IsForceValidateUIChannel() || sdk.GetIsShowBanHao());
        Assert.True(sdk.isShowCostConfirm);
        Assert.False(sdk.bePopRole || sdk.isCU_2000000 || sdk.isCanShow001);
        sdk.ShowAboutChannel(); // the channel login and the mail count never answer offline
        sdk.SetMailCountListener();
        Frames(2);
        // No channel login ever answers, so the login flag stays false.
        Assert.False(Data.self.beLogin360);
    }

    [Fact]
    public void Step_logging_sends_nothing_so_no_step_is_marked_sent()
    {
        Boot();
        StepLoggerManager.Instance.SendStep(9);
        Frames(2);
        // Keys are "Step_Logger_" plus the step plus "0", e.g. step 9 gives "Step_Logger_90"; none
        // may exist after the send.
        foreach (int step in new[] { 2, 3, 4, 5, 9 }) Assert.False(PlayerPrefs.HasKey("Step_Logger_" + step + "0"));
    }

    [Fact]
    public void Direct_start_of_a_chapter_scene_builds_the_test_managers_and_puts_the_test_roles_at_its_start_point()
    {
        // LoadAssets only makes the prefabs and hooks the scene-loaded handler, so Chapter1 is
        // built by BuildLevelScene with no first scene and no boot.
        Scenes.LoadAssets();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Chapter1"); // the scene played on its own, without the boot
        Frames(2);
        Assert.True(CameraMgr.self.isSceneStart);
        // GameData is present even though no first scene was built.
        Assert.NotNull(GameObject.Find("GameData"));
        Assert.Equal(new Vector3(0, 0, 5), Player.self.transform.position);
        Assert.NotNull(FollowC.self);
    }

    [Fact]
    public void Calculator_does_times_before_plus_and_a_second_operator_replaces_the_first()
    {
        Boot();
        UiMgr.self.OpenPanel("JiSuanQiPanel"); // nothing in the game opens it
        var calc = Panel<JiSuanQiPanel>("JiSuanQiPanel");
        // Each character presses the key whose object name is that character; a character with no
        // key would pass index -1 to ClickNu.
        Action<string> press = s => { foreach (char c in s) calc.ClickNu(Array.FindIndex(calc.calculatorList, k => k.name == c.ToString())); };
        press("2+3*4=");
        // Times before plus: 2 + (3 x 4) = 14.
        Assert.Equal("14", calc.showScreen.text);
        press("8-+1=");
        // The minus is replaced by the plus: 8 + 1 = 9.
        Assert.Equal("9", calc.showScreen.text);
        press("7/2c");
        // c clears the screen to an empty string.
        Assert.Equal("", calc.showScreen.text);
    }

    [Fact]
    public void Sdk_bookkeeping_through_GameDataSave_keeps_counts_across_a_fresh_start()
    {
        Boot();
        LItemManager.Instance.AddItem(Coin, 500);
        Assert.False(LItemManager.Instance.UseItem(Coin, 501, null)); // short: refused, nothing taken
        Assert.Equal(500, Count(Coin));
        // 500 - 200 leaves the 300 checked after the restart.
        Assert.True(LItemManager.Instance.UseItem(Coin, 200, null));
        GameDataSave.BuyRole(RoleType.T_Tank, 1);
        // Buys tank 1 and raises it once, to the level 2 read back after the restart.
        GameDataSave.AddLevel(RoleType.T_Tank, 1);

        Restart(); // a new boot over the same PlayerPrefs; ReadGameData runs again
        Assert.Equal(300, Count(Coin));
        Assert.True(GameDataSave.BeHas(RoleType.T_Tank, 1));
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 1));
    }
}
