/*
 * Walks the main-menu shell after Boot: the online reward and seven-day login that pop up, options
 * and sound, the back key's stack of panel actions, saving and reloading, the lucky draw, story
 * dialogs, tutorial steps and key redemption. Results are read from item counts, Data.self,
 * PlayerPrefs and LPlayerUtils keys, and from which panels are active. Day-based rewards are moved
 * on by writing OtherDay into the saved day key, since that value never equals today's day of the
 * year. Engine.Reset followed by Boot stands for a restart, after which values come back from
 * storage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShellTests : GameTest
{
    const int Diamond = EItemType.HC, Coin = EItemType.TB;

    /// <summary>
    /// Panels are found by name under this canvas, including ones that are not open.
    /// </summary>
    static Transform Canvas => UiMgr.self.uiCanvas.transform;

    /// <summary>
    /// Escape is the back key; the two frames let both its press and its release register, so each
    /// call closes one level.
    /// </summary>
    static void Back() { Input.PressKey(KeyCode.Escape); Frames(2); } // down, then up

    /// <summary>
    /// The four sources are background, effects, speech and loop, which the music button sets
    /// together.
    /// </summary>
    static float[] Volumes(SoundEffectMgr s) => new[] { s.bgAS.volume, s.effectAS.volume, s.speakAS.volume, s.loopaudio.volume };

    /// <summary>
    /// Today's day number plus one, with 365 wrapping to 1 and 366 to 2, so the result never
    /// matches today: day 364 gives 365, and day 365 gives 1.
    /// </summary>
    static int OtherDay => DateTime.Now.DayOfYear % 365 + 1;

    /// <summary>
    /// Found on the canvas by name, so the panel can be reached without opening it.
    /// </summary>
    static PanelSevenLogin SevenLogin => Canvas.Find(PanelSevenLogin.panelName).GetComponent<PanelSevenLogin>();

    // The hunt is opened from tank selection.
    static PanelLucky LuckyPanel(int coins, int diamonds)
    {
        PanelMainMenu.self.BtnStart();
        // A fresh save holds no currency, so the draw's costs and rewards can be counted from
        // exactly these amounts.
        LItemManager.Instance.AddItem(Coin, coins);
        LItemManager.Instance.AddItem(Diamond, diamonds);
        PanelSelectTank.self.BtnFindTreasure();
        return PanelLucky.self;
    }

    [Fact]
    public void MainMenu_offline_pops_the_online_reward_without_errors_then_the_seven_day_login()
    {
        // Errors returns the errors logged during the action, or an empty string if there are
        // none; a hundred frames give the menu time to pop up its panels.
        Assert.Equal("", Errors(() => { Boot(); Frames(100); }));
        Assert.True(PanelOnlineReward.self.gameObject.activeInHierarchy);
        // The seven-day login waits until the online reward is closed.
        Assert.False(PanelSevenLogin.bePanelActive());
        PanelOnlineReward.self.BtnBack();
        Assert.False(PanelOnlineReward.self.gameObject.activeSelf);
        Assert.True(PanelSevenLogin.bePanelActive());
    }

    [Fact]
    public void Options_music_button_silences_all_sound_and_turns_it_back_on()
    {
        Boot();
        PanelMainMenu.self.BtnOption();
        var option = PanelGameOption.self;
        Assert.True(option.musicOn.gameObject.activeSelf);
        // One press sets all four sources to 0 and swaps the button to its off state.
        option.BtnMusic();
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Volumes(SoundEffectMgr.self));
        Assert.True(option.musicOff.gameObject.activeSelf);
        // A second press puts all four back at 1, and the background source still holds the menu
        // music.
        option.BtnMusic();
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, Volumes(SoundEffectMgr.self));
        Assert.Same(SoundEffectMgr.self.M_BG_Menu, SoundEffectMgr.self.bgAS.clip);
    }

    [Fact]
    public void BackKey_closes_the_top_panel_first_then_the_one_below()
    {
        Boot();
        Assert.Single(UiMgr.self.PanelAction); // the main menu's exit
        PanelMainMenu.self.BtnOption();
        var option = PanelGameOption.self;
        option.BtnHelp();
        // The help page sits above options, so the first back closes only the help page.
        Back();
        Assert.False(option.panelHelp.gameObject.activeSelf);
        Assert.True(option.gameObject.activeSelf);
        Back();
        // One more frame lets the destroy take effect, after which Unity's equality reports the
        // destroyed panel as null.
        Frames(1);
        Assert.True(PanelGameOption.self == null); // closed and destroyed
        Assert.Single(UiMgr.self.PanelAction);
        // The month card panel, closed by its own button, takes its back action with it.
        PanelMainMenu.self.BtnStart();
        // This count is taken before the month card opens, to check that its own close button
        // removes the back action the panel added.
        int below = UiMgr.self.PanelAction.Count;
        PanelSelectTank.self.OpenMonthGiftPanel();
        UiMgr.self.GetPanel(MonthPanel.PanelName).GetComponent<MonthPanel>().ClosePanel();
        Assert.Equal(below, UiMgr.self.PanelAction.Count);
        // The next back closes tank selection itself, so the month card left nothing behind on the
        // stack.
        Back();
        Assert.False(PanelSelectTank.bePanelActive());
    }

    [Fact]
    public void Save_and_load_keeps_coins_progress_selection_and_stars_across_a_restart()
    {
        Boot();
        LItemManager.Instance.AddItem(Coin, 500);
        GameDataSave.AddPassChapterI(4, true);
        Data.self.selectChapterI = 2;
        Data.self.chapterStars[1] = 3;
        // Stars have their own save call, made before SetSaveData writes the rest.
        GameDataSave.SaveChapterStars();
        Data.self.SetSaveData();
        // Everything checked after this point is read back from storage.
        Engine.Reset();
        Boot();
        Assert.Equal(500, Count(Coin));
        Assert.Equal(2, GameDataSave.GetPassChapterI());
        Assert.Equal(2, Data.self.selectChapterI);
        Assert.Equal(3, Data.self.chapterStars[1]);
    }

    [Fact]
    public void ReadGameData_wipes_the_save_only_when_asked_and_gives_unowned_roles_level_one_hp()
    {
        Boot();
        LItemManager.Instance.AddItem(Coin, 500);
        LItemManager.Instance.UpgradeItemTo(ItemID.GetRoleItemID(RoleType.T_Tank, 0), 3);
        // Without the wipe flag, the reload keeps items and works out each role's hp again from
        // its level.
        GameDataSave.ReadGameData();
        Assert.Equal(500, Count(Coin));
        Assert.Equal(160, (int)Data.self._savePlayers[0].Hp); // owned: base 100 + 20 x level 3
        Assert.Equal(170, (int)Data.self._savePlayers[1].Hp); // unowned: base 150 at level 1
        // With beClearAllData set, the reload empties the save: no coins, a full energy count and
        // no chapter passed (-1).
        InitSet.self.beClearAllData = true;
        GameDataSave.ReadGameData();
        Assert.Equal(0, Count(Coin));
        Assert.Equal(EnargyMgr.self.MAX_NUM, Count(ItemID.G_Energy));
        Assert.Equal(-1, GameDataSave.GetPassChapterI());
    }

    [Fact]
    public void SaveDataManager_moves_bare_ints_under_its_key_and_keeps_objects_in_a_json_file()
    {
        // A bare int written straight to PlayerPrefs is found by ReadData, removed from its key,
        // and kept through LPlayerUtils under the MScripts prefix.
        PlayerPrefs.SetInt("oldInt", 7);
        Assert.Equal(7, SaveDataManager.ReadData<int>("oldInt"));
        Assert.False(PlayerPrefs.HasKey("oldInt"));
        Assert.Equal(7, LPlayerUtils.GetInt("MScriptsoldInt", 0));
        // A list is written to a file named after the key with a .bin ending in the persistent
        // data path, and reads back equal.
        SaveDataManager.SaveData("list", new List<int> { 4, 5 });
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/list.bin"));
        Assert.Equal(new List<int> { 4, 5 }, SaveDataManager.ReadData<List<int>>("list"));
    }

    [Fact]
    public void OnlineReward_gives_100_coins_once_a_day_then_leads_to_the_seven_day_login()
    {
        Boot();
        Frames(1); // the menu's intro ends: its daily pop-up
        // The claim gives 100 coins and one tip, and must log no errors.
        Assert.Equal("", Errors(() => { PanelOnlineReward.self.BtnReward(); Frames(2); }));
        Assert.Equal(100, Count(Coin));
        Assert.Equal("领取成功", Assert.Single(UiMgr.self.panelShowTips.GetComponentsInChildren<ShowWordTips>()).wordTip.text); // its tip
        Assert.True(PanelSevenLogin.bePanelActive());
        // A second claim on the same day is refused.
        PanelOnlineReward.OpenPanel();
        PanelOnlineReward.self.BtnReward();
        Assert.Equal(100, Count(Coin));
        PlayerPrefs.SetInt(PanelOnlineReward.SaveDay, OtherDay); // the next day
        PanelOnlineReward.OpenPanel();
        PanelOnlineReward.self.BtnReward();
        // On another day a new 100 coins is granted.
        Assert.Equal(200, Count(Coin));
    }

    [Fact]
    public void Top_bar_shows_coins_and_diamonds_updated_after_the_online_reward_and_its_coin_button_opens_the_shops_gold_tab()
    {
        Boot();
        var top = PanelMainMenu.self.GetComponentInChildren<TopCompent>();
        // A fresh save shows zero of both currencies.
        Assert.Equal(("0", "0"), (top.coinsTX.text, top.diamondTX.text));
        Frames(1);
        PanelOnlineReward.self.BtnReward();
        Assert.Equal(("100", "0"), (top.coinsTX.text, top.diamondTX.text));
        Click(top.coinsBtn);
        // The coin button opens the shop on its gold list, with the diamond list hidden.
        Assert.True(PanelGameShop.self.goldScrollView.gameObject.activeInHierarchy);
        Assert.False(PanelGameShop.self.diamondScrollView.gameObject.activeSelf);
    }

    [Fact]
    public void SevenLogin_first_day_grants_its_reward_once_a_day()
    {
        Boot();
        var seven = SevenLogin;
        // showSevenLogin is true while today's reward is unclaimed.
        Assert.True(PanelSevenLogin.showSevenLogin());
        seven.BtnReward(false);
        Assert.Equal(100, Count(Coin));
        // The count of claimed days becomes 1.
        Assert.Equal(1, LPlayerUtils.GetInt("saveGetLoginRewardNum", 0));
        // A second claim on the same day gives nothing, and the panel no longer asks to show.
        seven.BtnReward(false);
        Assert.Equal(100, Count(Coin));
        Assert.False(PanelSevenLogin.showSevenLogin());
        Engine.Step(1.6f); // the claim animation ends
        Assert.False(PanelSevenLogin.bePanelActive());
    }

    [Fact]
    public void SevenLogin_day_seven_of_the_first_week_gives_tank_three_and_a_new_week_starts_the_next_day()
    {
        LPlayerUtils.Save("saveGetLoginRewardNum", 6); // six days claimed, the last on another day
        LPlayerUtils.Save("saveGetLoginRewardDay", OtherDay);
        Boot();
        var seven = SevenLogin;
        // The seventh claim of the first week gives tank 3 instead of coins.
        seven.BtnReward(false);
        Assert.Equal(1, Count(ItemID.GetRoleItemID(RoleType.T_Tank, 3)));
        Assert.Equal(0, Count(Coin));
        LPlayerUtils.Save("saveGetLoginRewardDay", OtherDay); // the next day
        // After a full week the day count starts again at 1, and the first week is marked done.
        PanelSevenLogin.getSevelLoginData();
        Assert.Equal(1, PanelSevenLogin.curRewardDayNum);
        Assert.True(PanelSevenLogin.beGetFirstSevenDay);
        LPlayerUtils.Save("saveGetLoginRewardNum", 6); // day seven of a later week gives its coins
        PanelSevenLogin.getSevelLoginData();
        seven.BtnReward(false);
        // Outside the first week, the seventh day gives 700 coins.
        Assert.Equal(700, Count(Coin));
    }

    [Fact]
    public void SevenLogin_vip_button_doubles_only_for_a_vip_bought_through_the_sdk_test_hook()
    {
        Boot();
        PanelMainMenu.self.BtnLogin();
        var seven = PanelSevenLogin.self;
        // The VIP button gives a non-VIP nothing and opens the VIP panel.
        seven.BtnVip();
        Assert.Equal(0, Count(Coin));
        Assert.True(PanelVip.self.gameObject.activeSelf);
        PanelVip.self.BtnVIP1(); // billing answers unpaid
        // The unpaid answer leaves VIP1 unbought.
        Assert.False(PanelVip.beBuyVip1);
        Payment.GetInstance.SetNextResultForTest(PayResultCode.SUCCESS); // the LSDK stand-in's test hook: this charge succeeds
        PanelVip.self.BtnVIP1();
        // As VIP1, the button doubles the first day's 100 coins to 200.
        seven.BtnVip();
        Assert.Equal(200, Count(Coin));
    }

    [Fact]
    public void LuckyDraw_normal_draw_costs_coins_and_the_first_ever_one_gives_the_first_reward()
    {
        Boot();
        // A normal draw costs 100 coins; the first one ever gives the first reward of 5 diamonds
        // and counts 1 toward the day's limit.
        LuckyPanel(300, 0).BtnFind(0);
        Assert.Equal(200, Count(Coin));
        Assert.Equal(5, Count(Diamond));
        Assert.Equal(1, PlayerPrefs.GetInt("curNomalLuckLimitNum"));
    }

    [Fact]
    public void LuckyDraw_later_draws_are_weighted_and_stop_at_the_daily_limit_until_the_next_day()
    {
        Boot();
        var lucky = LuckyPanel(500, 0);
        lucky.BtnFind(0);
        lucky.BtnFind(0);
        Assert.Equal(450, Count(Coin)); // 500 - 2 x 100 + 150: the second draw by weight
        // The third draw on the same day is refused at the limit of two and costs nothing.
        lucky.BtnFind(0);
        Assert.Equal(450, Count(Coin));
        // With the saved draw day set to another day, reopening the panel clears the count; the
        // next draw costs 100, pays 150, and ends at 500.
        PlayerPrefs.SetFloat("lastNomalLuckDayTm", OtherDay);
        lucky.BtnBack();
        PanelLucky.OpenPanel();
        lucky.BtnFind(0);
        Assert.Equal(500, Count(Coin));
    }

    [Fact]
    public void LuckyDraw_special_draw_gives_one_fixed_reward_among_five_and_short_diamonds_charge_nothing()
    {
        Boot();
        var lucky = LuckyPanel(0, 60);
        lucky.BtnFind(1);
        Assert.Contains(Count(Diamond), new[] { 10 + 20, 10 + 10 }); // 60 - 50 + one of the two fixed rewards
        Assert.Equal(160, Count(Coin));                               // four weighted rewards of 40
        int diamonds = Count(Diamond);
        // The 30 or 20 diamonds left fall short of the 50 a special draw costs, so nothing is
        // charged or given, and only one special draw is counted.
        lucky.BtnFind(1);
        Assert.Equal(diamonds, Count(Diamond));
        Assert.Equal(160, Count(Coin));
        Assert.Equal(1, PanelLucky.curSpeicalLuckLimitNum);
    }

    [Fact]
    public void StoryDialog_is_shown_once_and_not_again_after_its_chapter_is_won()
    {
        Boot();
        var panel = Canvas.Find(PanelStoryDialog.panelName).GetComponent<PanelStoryDialog>();
        Assert.False(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart)); // the table's dialog opens the second chapter
        Assert.True(PanelStoryDialog.OpenPanel(1, DialogPath.Path_ChapterStart));
        // While a dialog shows, the time scale is 0, so the game is paused; closing the dialog
        // puts it back to 1.
        Assert.Equal(0f, Time.timeScale);
        for (int tap = 0; tap < 4; tap++) panel.BtnTouch(); // each of the two lines: the first tap ends its typing, the next moves on
        Assert.False(PanelStoryDialog.bePanelActive());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PanelStoryDialog.OpenPanel(1, DialogPath.Path_ChapterStart)); // shown this session
        StoryDialogMgr.self.SetShowDialogFlag(1); // its chapter is won
        Assert.Equal(1, PlayerPrefs.GetInt("beShowDialogFlag0"));
        // With the session's record reset, the saved flag alone keeps the dialog from showing
        // again.
        StoryDialogMgr.self.SetInit();            // the next level starts
        Assert.False(PanelStoryDialog.OpenPanel(1, DialogPath.Path_ChapterStart));
    }

    [Fact]
    public void Tutorial_step_holds_its_button_until_tapped_then_counts_as_over()
    {
        Boot();
        var btn = UiMgr.self.GetPanel(PanelUpdate.panelName).GetComponent<PanelUpdate>().btnBack.transform; // the step's button
        var home = btn.parent;
        Assert.False(PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btn, 1)); // the table's step is in the third chapter
        Assert.True(PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btn, 2));
        PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btn, 2); // opened again while it shows, as the revive panel can
        // While the step shows, its button sits under the tutorial panel's teachParent.
        Assert.Same(PanelTeach.self.teachParent, btn.parent);
        // Tapping closes the step, moves the button back under its old parent, and saves one
        // completion under teachTimes followed by the step's number plus one.
        PanelTeach.self.BtnTeach();
        Assert.False(PanelTeach.bePanelActive());
        Assert.Same(home, btn.parent);
        Assert.Equal(1, PlayerPrefs.GetInt("teachTimes" + ((int)TeachEnum.Teach_UpLV_Back + 1)));
        Assert.True(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_UpLV_Back));
        // A finished step does not open again.
        Assert.False(PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btn, 2));
    }

    [Fact]
    public void Tutorial_steps_keep_to_their_chapter_until_marked_done_or_switched_off()
    {
        Boot();
        // The attack step is offered in its own chapter, 1, and not in chapter 2.
        Assert.NotNull(TeachMgr.self.CheckTeach(TeachEnum.Teach_Attack, 1));
        Assert.Null(TeachMgr.self.CheckTeach(TeachEnum.Teach_Attack, 2));
        Assert.NotNull(TeachMgr.self.CheckTeach(TeachEnum.Teach_YSQ, 5)); // the red packet's step holds from its chapter on
        Assert.Null(TeachMgr.self.CheckTeach(TeachEnum.Teach_YSQ, 2));
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2); // a won chapter marks it done
        Assert.True(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Attack));
        Assert.Null(TeachMgr.self.CheckTeach(TeachEnum.Teach_Attack, 1));
        // With tutorials switched off, no step opens, even one that is due.
        InitSet.self.beCancleTeach = true;
        Assert.False(PanelTeach.OpenPanel(TeachEnum.Teach_YSQ, null, 4));
    }

    [Fact]
    public void CDKey_is_refused_offline_and_its_panel_stays_open_until_back()
    {
        Boot();
        PanelMainMenu.self.BtnCDKey();
        var cdKey = PanelMainMenu.self.cdKeyPanel;
        Assert.True(cdKey.gameObject.activeSelf);
        cdKey.cdKeyInput.text = "GIFTCODE";
        // Offline the key is not redeemed: no coins are given and the panel stays open.
        cdKey.BtnConfirm();
        Assert.True(cdKey.gameObject.activeSelf);
        Assert.Equal(0, Count(Coin));
        // The back key closes the key panel.
        Back();
        Assert.False(cdKey.gameObject.activeSelf);
    }

    [Fact]
    public void Server_reward_unlocks_chapters_up_to_its_value_except_in_demo_mode()
    {
        Boot();
        // In demo mode the reward unlocks nothing.
        InitSet.self.isDemo = true;
        Data.self.ShowKeyAchieve(new[] { "3", "1", "5" });
        Assert.Equal(-1, GameDataSave.GetPassChapterI());
        InitSet.self.isDemo = false;
        // The third value is the chapter unlocked to and appears in the returned text; with 5, the
        // passed chapter index becomes 3.
        Assert.Equal("解锁到第5关", Data.self.ShowKeyAchieve(new[] { "3", "1", "5" }));
        Assert.Equal(3, GameDataSave.GetPassChapterI());
        // A lower value does not lower progress that is already set.
        Data.self.ShowKeyAchieve(new[] { "3", "1", "2" });
        Assert.Equal(3, GameDataSave.GetPassChapterI());
        Data.self.ShowKeyAchieve(new[] { "3", "-1", "0" });
        GameDataSave.AddPassChapterI(1, false);
        Assert.Equal(Data.ChapterMaxNum - 2, GameDataSave.GetPassChapterI());
        InitSet.self.beCheckCD = true; // a set key is redeemed at once, without the panel
        // The stored key's answer is a JSON body with status 0 and an empty data list.
        InitSet.self.cdKey = "{\"status\":0,\"data\":[]}";
        // With beCheckCD set, the button redeems the stored key, so the key panel does not open.
        PanelMainMenu.self.BtnCDKey();
        Assert.False(PanelMainMenu.self.cdKeyPanel.gameObject.activeSelf);
    }
}
