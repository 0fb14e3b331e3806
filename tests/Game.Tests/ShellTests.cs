using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShellTests : GameTest
{
    const int Diamond = 1, Coin = 2;

    static Transform Canvas => UiMgr.self.uiCanvas.transform;

    static T Child<T>(Component parent) where T : Component =>
        Scenes.Make(typeof(T).Name, parent.transform, true, typeof(T)).GetComponent<T>();

    static T[] Slots<T>(Component parent, int count) where T : Component
    {
        var slots = new T[count];
        for (int i = 0; i < count; i++)
        {
            var go = typeof(T) == typeof(Transform) ? new GameObject("slot" + i) : new GameObject("slot" + i, typeof(T));
            go.transform.SetParent(parent.transform, false);
            slots[i] = go.GetComponent<T>();
        }
        return slots;
    }

    static void Back() { Input.PressKey(KeyCode.Escape); Frames(1); }

    static float[] Volumes(SoundEffectMgr s) => new[] { s.bgAS.volume, s.effectAS.volume, s.speakAS.volume, s.loopaudio.volume };

    static int OtherDay => DateTime.Now.DayOfYear % 365 + 1;

    // PanelOnlineReward is a Resources prefab (not in the code): its instance is put under the canvas when UIScene loads.
    static void BootWithOnlineRewardPanel()
    {
        Boot(() => PanelOnlineReward.self = Scenes.Make("PanelOnlineReward", Canvas, false, typeof(Canvas), typeof(PanelOnlineReward)).GetComponent<PanelOnlineReward>());
        Frames(1); // the menu's intro animation ends: its daily pop-ups
    }

    // PanelGameOption is a Resources prefab: its instance (with its help and about pages) as OpenPanel would load it.
    static PanelGameOption OptionPanel()
    {
        var option = Scenes.Make("PanelGameOption", Canvas, false, typeof(Canvas), typeof(PanelGameOption)).GetComponent<PanelGameOption>();
        option.panelHelp.gameObject.SetActive(false);
        option.panelAbout.gameObject.SetActive(false);
        PanelGameOption.self = option;
        PanelMainMenu.self.BtnOption();
        return option;
    }

    // Inspector data: day i gives 10*(i+1) coins; the seven day slots are scene children.
    static PanelSevenLogin SevenLoginPanel()
    {
        var seven = Canvas.Find(PanelSevenLogin.panelName).GetComponent<PanelSevenLogin>();
        seven.normalRewardDatas = new PanelSevenLogin.RewardDatas[7];
        for (int i = 0; i < 7; i++) seven.normalRewardDatas[i] = new PanelSevenLogin.RewardDatas { rewardType = (ItemEnum)Coin, rewardNums = 10 * (i + 1) };
        seven.loginReward.gousTF = Slots<Transform>(seven.loginReward, 7);
        seven.loginReward.loginsTF = Slots<Transform>(seven.loginReward, 7);
        return seven;
    }

    // Inspector data: a normal draw costs 100 coins for 1 reward (entry 0 weighs 0), a special one 50 diamonds for 5,
    // two of each a day; the reward slots are scene children.
    static PanelLucky LuckyPanel(int coins, int diamonds)
    {
        LuckyData.self.costLuckyDatas = new[] { new CostLuckyDatas { payType = PayTypeEnum.Coin, findNums = 1, costNums = 100 },
            new CostLuckyDatas { payType = PayTypeEnum.Diamond, findNums = 5, costNums = 50 } };
        LuckyData.self.nomalRewardDatas = new List<RewardDatas> { Reward(Diamond, 5, 0), Reward(Coin, 30, 100) };
        LuckyData.self.specialRewardDatas = new List<RewardDatas> { Reward(Coin, 10, 1) };
        LuckyData.self.fixRewardDatas = new List<RewardDatas> { Reward(Diamond, 1, 50), Reward(Diamond, 1, 50) };
        InitSet.self.LimitLuckNum = 2;
        Constant.self.gameObjImgs = new Sprite[7]; // item icons: art
        var get = Canvas.Find(PanelLuckyGet.panelName).GetComponent<PanelLuckyGet>();
        get.rewardItems = Slots<Transform>(get, 5);
        foreach (var item in get.rewardItems) Slots<Transform>(item, 1)[0].name = "huode";
        get.rewardItemImg = Slots<UnityEngine.UI.Image>(get, 5);
        get.rewardItemNum = Slots<UnityEngine.UI.Text>(get, 5);
        // The hunt is opened from tank selection, whose panel OpenPanel has found by then.
        PanelSelectTank.self = Canvas.Find(PanelSelectTank.panelName).GetComponent<PanelSelectTank>();
        LItemManager.Instance.AddItem(Coin, coins);
        LItemManager.Instance.AddItem(Diamond, diamonds);
        PanelLucky.OpenPanel();
        return PanelLucky.self;
    }

    static RewardDatas Reward(int item, int nums, int percent) => new RewardDatas { getItemId = (ItemEnum)item, rewardNums = nums, percent = percent };

    // Inspector data: a one-line dialog at the start of chapter index 0; its role slot is a scene child.
    static PanelStoryDialog StoryPanel(bool showAgain)
    {
        StoryDialogMgr.self.storyDialog = new[] { new StroyDialog { chapterI = 1, dialogPath = DialogPath.Path_ChapterStart, BeShowAgain = showAgain,
            dialogList = new[] { new DialogDetails { roleType = DialogRole.Role1, dialogTx = "line" } } } };
        StoryDialogMgr.beShowDialogFlag = new int[1]; // as its Awake sizes it for the table
        var panel = Canvas.Find(PanelStoryDialog.panelName).GetComponent<PanelStoryDialog>();
        panel.dialogDetailsTF = new[] { new PanelStoryDialog.DialogTF { dialogRole = Slots<Transform>(panel, 1)[0], dialogText = Child<DoDialogAni>(panel) } };
        return panel;
    }

    [Fact]
    public void MainMenu_offline_pops_the_online_reward_then_the_seven_day_login()
    {
        BootWithOnlineRewardPanel();
        Assert.True(PanelOnlineReward.self.gameObject.activeSelf);
        Assert.False(PanelSevenLogin.bePanelActive());
        SevenLoginPanel();
        PanelOnlineReward.self.BtnBack();
        Assert.False(PanelOnlineReward.self.gameObject.activeSelf);
        Assert.True(PanelSevenLogin.bePanelActive());
    }

    [Fact]
    public void Options_music_button_silences_all_sound_and_turns_it_back_on()
    {
        Boot();
        SoundEffectMgr.self.beAllSoundPlay = true; // inspector value: sound starts on
        var option = OptionPanel();
        option.BtnMusic();
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Volumes(SoundEffectMgr.self));
        Assert.True(option.musicOff.gameObject.activeSelf);
        option.BtnMusic();
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, Volumes(SoundEffectMgr.self));
        Assert.Same(SoundEffectMgr.self.M_BG_Menu, SoundEffectMgr.self.bgAS.clip);
    }

    [Fact]
    public void BackKey_closes_the_top_panel_first_then_the_one_below()
    {
        Boot();
        Assert.Single(UiMgr.self.PanelAction); // the main menu's exit
        var option = OptionPanel();
        option.BtnHelp();
        Back();
        Assert.False(option.panelHelp.gameObject.activeSelf);
        Assert.True(option.gameObject.activeSelf);
        Back();
        Frames(1);
        Assert.True(PanelGameOption.self == null); // closed and destroyed
        Assert.Single(UiMgr.self.PanelAction);
    }

    [Fact]
    public void Save_and_load_keeps_coins_progress_selection_and_stars_across_a_restart()
    {
        Boot();
        LItemManager.Instance.AddItem(Coin, 500);
        GameDataSave.AddPassChapterI(4, true);
        Data.self.selectChapterI = 2;
        Data.self.chapterStars[1] = 3;
        GameDataSave.SaveChapterStars();
        Data.self.SetSaveData();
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
        // inspector values of the role tables
        foreach (var p in Data.self.PlayerPropertys) { p.BaseHp = 100; p.HpAddWithLevel = 20; }
        LItemManager.Instance.AddItem(Coin, 500);
        LItemManager.Instance.UpgradeItemTo(ItemID.GetRoleItemID(RoleType.T_Tank, 0), 3);
        GameDataSave.ReadGameData();
        Assert.Equal(500, Count(Coin));
        Assert.Equal(160, (int)Data.self._savePlayers[0].Hp); // owned: BaseHp + 20 x level 3
        Assert.Equal(120, (int)Data.self._savePlayers[1].Hp); // unowned: level 1
        InitSet.self.beClearAllData = true;
        GameDataSave.ReadGameData();
        Assert.Equal(0, Count(Coin));
        Assert.Equal(EnargyMgr.self.MAX_NUM, Count(ItemID.G_Energy));
        Assert.Equal(-1, GameDataSave.GetPassChapterI());
    }

    [Fact]
    public void SaveDataManager_moves_bare_ints_under_its_key_and_keeps_objects_in_a_json_file()
    {
        PlayerPrefs.SetInt("oldInt", 7);
        Assert.Equal(7, SaveDataManager.ReadData<int>("oldInt"));
        Assert.False(PlayerPrefs.HasKey("oldInt"));
        Assert.Equal(7, LPlayerUtils.GetInt("MScriptsoldInt", 0));
        SaveDataManager.SaveData("list", new List<int> { 4, 5 });
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/list.bin"));
        Assert.Equal(new List<int> { 4, 5 }, SaveDataManager.ReadData<List<int>>("list"));
    }

    [Fact]
    public void OnlineReward_gives_100_coins_once_a_day_then_leads_to_the_seven_day_login()
    {
        BootWithOnlineRewardPanel();
        SevenLoginPanel();
        PanelOnlineReward.self.BtnReward();
        Assert.Equal(100, Count(Coin));
        Assert.True(PanelSevenLogin.bePanelActive());
        PanelOnlineReward.OpenPanel();
        PanelOnlineReward.self.BtnReward();
        Assert.Equal(100, Count(Coin));
        PlayerPrefs.SetInt(PanelOnlineReward.SaveDay, OtherDay); // the next day
        PanelOnlineReward.OpenPanel();
        PanelOnlineReward.self.BtnReward();
        Assert.Equal(200, Count(Coin));
    }

    [Fact]
    public void SevenLogin_first_day_grants_its_reward_once_a_day()
    {
        Boot();
        var seven = SevenLoginPanel();
        Assert.True(PanelSevenLogin.showSevenLogin());
        seven.BtnReward(false);
        Assert.Equal(10, Count(Coin));
        Assert.Equal(1, LPlayerUtils.GetInt("saveGetLoginRewardNum", 0));
        seven.BtnReward(false);
        Assert.Equal(10, Count(Coin));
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
        var seven = SevenLoginPanel();
        seven.BtnReward(false);
        Assert.Equal(1, Count(ItemID.GetRoleItemID(RoleType.T_Tank, 3)));
        Assert.Equal(0, Count(Coin));
        LPlayerUtils.Save("saveGetLoginRewardDay", OtherDay); // the next day
        PanelSevenLogin.getSevelLoginData();
        Assert.Equal(1, PanelSevenLogin.curRewardDayNum);
        Assert.True(PanelSevenLogin.beGetFirstSevenDay);
        LPlayerUtils.Save("saveGetLoginRewardNum", 6); // day seven of a later week gives its coins
        PanelSevenLogin.getSevelLoginData();
        seven.BtnReward(false);
        Assert.Equal(70, Count(Coin));
    }

    [Fact]
    public void SevenLogin_vip_button_doubles_only_for_a_vip_bought_through_the_sdk_test_hook()
    {
        Boot();
        var seven = SevenLoginPanel();
        PanelSevenLogin.OpenPanel();
        seven.BtnVip();
        Assert.Equal(0, Count(Coin));
        Assert.True(PanelVip.self.gameObject.activeSelf);
        PanelVip.self.BtnVIP1(); // billing answers unpaid
        Assert.False(PanelVip.beBuyVip1);
        Payment.GetInstance.SetNextResultForTest(PayResultCode.SUCCESS); // the LSDK stand-in's test hook: this charge succeeds
        PanelVip.self.BtnVIP1();
        seven.BtnVip();
        Assert.Equal(20, Count(Coin));
    }

    [Fact]
    public void LuckyDraw_normal_draw_costs_coins_and_the_first_ever_one_gives_the_first_reward()
    {
        Boot();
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
        Assert.Equal(330, Count(Coin)); // 500 - 2 x 100 + 30: the second draw by weight
        lucky.BtnFind(0);
        Assert.Equal(330, Count(Coin));
        PlayerPrefs.SetFloat("lastNomalLuckDayTm", OtherDay);
        lucky.BtnBack();
        PanelLucky.OpenPanel();
        lucky.BtnFind(0);
        Assert.Equal(260, Count(Coin));
    }

    [Fact]
    public void LuckyDraw_special_draw_gives_one_fixed_reward_among_five_and_short_diamonds_charge_nothing()
    {
        Boot();
        var lucky = LuckyPanel(0, 60);
        lucky.BtnFind(1);
        Assert.Equal(10 + 1, Count(Diamond)); // 60 - 50 + the fixed reward
        Assert.Equal(40, Count(Coin));        // four weighted rewards
        lucky.BtnFind(1);
        Assert.Equal(11, Count(Diamond));
        Assert.Equal(40, Count(Coin));
        Assert.Equal(1, PanelLucky.curSpeicalLuckLimitNum);
    }

    [Fact]
    public void StoryDialog_is_shown_once_and_not_again_after_its_chapter_is_won()
    {
        Boot();
        var panel = StoryPanel(false);
        Assert.True(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart));
        Assert.Equal(0f, Time.timeScale);
        panel.BtnTouch();
        Assert.False(PanelStoryDialog.bePanelActive());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart));
        StoryDialogMgr.self.SetShowDialogFlag(0); // the chapter is won
        Assert.Equal(1, PlayerPrefs.GetInt("beShowDialogFlag0"));
        StoryDialogMgr.self.SetInit();            // the next level starts
        Assert.False(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart));
    }

    [Fact]
    public void StoryDialog_marked_show_again_returns_each_level_unless_dialogs_are_off()
    {
        Boot();
        var panel = StoryPanel(true);
        for (int level = 0; level < 2; level++)
        {
            Assert.True(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart));
            panel.BtnTouch();
            StoryDialogMgr.self.SetShowDialogFlag(0);
            StoryDialogMgr.self.SetInit();
        }
        Assert.False(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterEnd));
        Assert.False(PanelStoryDialog.OpenPanel(1, DialogPath.Path_ChapterStart));
        InitSet.self.beCancleDialog = true;
        Assert.False(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart));
    }

    [Fact]
    public void Tutorial_step_holds_its_button_until_tapped_then_counts_as_over()
    {
        Boot();
        TeachMgr.self.teachControl = new[] { new TeachControl { teachEnum = TeachEnum.Teach_UpLV_Back, teachChaperI = -1, teachMaxTime = 1, beTeachBtn = true, beStopTime = true } }; // inspector data
        var btn = Slots<Transform>(PanelMainMenu.self, 1)[0];
        // The finger is a UI object (a RectTransform) in the scene.
        PanelTeach.self.teachFingerTX = Slots<RectTransform>(PanelTeach.self, 1)[0];
        Assert.True(PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btn, 0));
        Assert.Same(PanelTeach.self.teachParent, btn.parent);
        Assert.Equal(0f, Time.timeScale);
        PanelTeach.self.BtnTeach();
        Assert.False(PanelTeach.bePanelActive());
        Assert.Same(PanelMainMenu.self.transform, btn.parent);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("teachTimes" + ((int)TeachEnum.Teach_UpLV_Back + 1)));
        Assert.False(PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btn, 0));
    }

    [Fact]
    public void Tutorial_steps_keep_to_their_chapter_until_marked_done_or_switched_off()
    {
        Boot();
        TeachMgr.self.teachControl = new[] { new TeachControl { teachEnum = TeachEnum.Teach_Attack, teachChaperI = 1, teachMaxTime = 1 },
            new TeachControl { teachEnum = TeachEnum.Teach_YSQ, teachChaperI = 3, teachMaxTime = -1 } }; // inspector data
        Assert.NotNull(TeachMgr.self.CheckTeach(TeachEnum.Teach_Attack, 1));
        Assert.Null(TeachMgr.self.CheckTeach(TeachEnum.Teach_Attack, 2));
        Assert.NotNull(TeachMgr.self.CheckTeach(TeachEnum.Teach_YSQ, 5));
        Assert.Null(TeachMgr.self.CheckTeach(TeachEnum.Teach_YSQ, 2));
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_YSQ, 4);
        Assert.False(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_YSQ));
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_YSQ, -2); // a won chapter marks it done
        Assert.True(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_YSQ));
        Assert.Null(TeachMgr.self.CheckTeach(TeachEnum.Teach_YSQ, 5));
        InitSet.self.beCancleTeach = true;
        Assert.False(PanelTeach.OpenPanel(TeachEnum.Teach_Attack, null, 0));
    }

    [Fact]
    public void CDKey_is_refused_offline_and_its_panel_stays_open_until_back()
    {
        Boot();
        PanelMainMenu.self.BtnCDKey();
        var cdKey = PanelMainMenu.self.cdKeyPanel;
        Assert.True(cdKey.gameObject.activeSelf);
        cdKey.cdKeyInput.text = "GIFTCODE";
        cdKey.BtnConfirm();
        Assert.True(cdKey.gameObject.activeSelf);
        Assert.Equal(0, Count(Coin));
        Back();
        Assert.False(cdKey.gameObject.activeSelf);
    }

    [Fact]
    public void Server_reward_unlocks_chapters_up_to_its_value_except_in_demo_mode()
    {
        Boot();
        InitSet.self.isDemo = true;
        Data.self.ShowKeyAchieve(new[] { "3", "1", "5" });
        Assert.Equal(-1, GameDataSave.GetPassChapterI());
        InitSet.self.isDemo = false;
        Assert.Equal("解锁到第5关", Data.self.ShowKeyAchieve(new[] { "3", "1", "5" }));
        Assert.Equal(3, GameDataSave.GetPassChapterI());
        Data.self.ShowKeyAchieve(new[] { "3", "1", "2" });
        Assert.Equal(3, GameDataSave.GetPassChapterI());
        Data.self.ShowKeyAchieve(new[] { "3", "-1", "0" });
        GameDataSave.AddPassChapterI(1, false);
        Assert.Equal(Data.ChapterMaxNum - 2, GameDataSave.GetPassChapterI());
        InitSet.self.beCheckCD = true; // a set key is redeemed at once, without the panel
        InitSet.self.cdKey = "{\"status\":0,\"data\":[]}";
        PanelMainMenu.self.BtnCDKey();
        Assert.False(PanelMainMenu.self.cdKeyPanel.gameObject.activeSelf);
    }
}
