// The menus' part of the scenes and inspector (see Scenes.cs): the panels loaded by path, the engagement and shop tables,
// and the menu panels' slots.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>n child objects of the owner (plain objects).</summary>
    static GameObject[] Objs(Component owner, string name, int n) => Array.ConvertAll(Kids<Transform>(owner, name, n), t => t.gameObject);

    /// <summary>A prefab registered under its path, saved hidden: what a panel's opener sets runs before its OnEnable, and a
    /// partner model shows once its partner is rescued.</summary>
    static GameObject Hidden(string path, params Type[] components)
    {
        var go = Prefab(path, components);
        go.SetActive(false);
        return go;
    }

    /// <summary>A text on a row of its own (the code shows or hides the text's parent).</summary>
    static void OwnRow(Text text) => text.transform.SetParent(Make("InfoRow", text.transform.parent, true).transform, false);

    /// <summary>
    /// The menus' prefabs loaded by path: the shop, options, online reward, the main menu and tutorial fallbacks, the panels
    /// UiMgr.OpenPanel loads by name (cards, partners, rewards, month card), the partner models and PrefabManager.
    /// </summary>
    static void MenuPrefabs()
    {
        Shop(Hidden("Shop", typeof(Canvas), typeof(PanelGameShop)).GetComponent<PanelGameShop>());

        var option = Hidden("PanelGameOption", typeof(Canvas), typeof(PanelGameOption)).GetComponent<PanelGameOption>();
        option.panelHelp.gameObject.SetActive(false);
        option.panelAbout.gameObject.SetActive(false);
        Hidden("PanelOnlineReward", typeof(Canvas), typeof(PanelOnlineReward));
        Hidden("PanelMainMenu", typeof(Canvas), typeof(PanelMainMenu)).GetComponent<PanelMainMenu>().cdKeyPanel.gameObject.SetActive(false);
        TeachFinger(Hidden("PanelTeach", typeof(Canvas), typeof(PanelTeach)).GetComponent<PanelTeach>());

        // The card carousel: five slots, the centre one (2) the shown card.
        var cards = Hidden(CardPanel2.PanelName, typeof(Canvas), typeof(CardPanel2)).GetComponent<CardPanel2>();
        cards.cardMoveTime = 0.3f;
        foreach (var slot in Kids<Transform>(cards, "Card", 5))
        {
            var img = Make("Icon", slot, true, typeof(Image)).GetComponent<Image>();
            cards.cardUI.Add(new CardPanel2.CardItmeUI { cardItemUI = slot.gameObject, cardImgUI = img, cardAllImg = new[] { img },
                cardLevelUI = Make("Level", slot, true, typeof(Image)).GetComponent<Image>(), cardHaveTagUI = Make("Got", slot, true) });
        }
        Hidden(CardInfoPanel.PanelName, typeof(Canvas), typeof(CardInfoPanel));

        // The partner list's row (its children found by name) and the reward window's item (likewise), both templates.
        var partners = Hidden(PartnerPanel.PanelName, typeof(Canvas), typeof(PartnerPanel)).GetComponent<PartnerPanel>();
        partners.time = 0.5f;
        Make("PartnerMask", partners.partnerItem.transform, false);
        Make("PartnerName", partners.partnerItem.transform, true, typeof(Text));
        Make("PartnerIcon", partners.partnerItem.transform, true, typeof(Image));
        Make("PartnerTime", partners.partnerItem.transform, true, typeof(Text));
        partners.partnerItem.SetActive(false);
        var reward = Hidden(ItemRewardWindow.PanelName, typeof(Canvas), typeof(ItemRewardWindow)).GetComponent<ItemRewardWindow>();
        Make("itemCount", reward.itemChild.transform, true, typeof(Text));
        Make("itemIcon", reward.itemChild.transform, true, typeof(Image));
        reward.itemChild.SetActive(false);

        // The month card's panels; their info line sits on a row the code shows only for the one-off kind.
        OwnRow(Hidden(MonthPanel.PanelName, typeof(Canvas), typeof(MonthPanel)).GetComponent<MonthPanel>().infoTextUI);
        OwnRow(Hidden(PanelMonthGift.PanelName, typeof(Canvas), typeof(PanelMonthGift)).GetComponent<PanelMonthGift>().infoTextUI);
        Hidden(PanelMonthTips.PanelName, typeof(Canvas), typeof(PanelMonthTips));
        Hidden(MonthInfoWindow.PanelName, typeof(Canvas), typeof(MonthInfoWindow));

        // The partner models (src/Resources/Tables/UDataPartner.txt), side by side in the partner scene, each a box to tap.
        for (int i = 0; i < 3; i++)
            Hidden("UIPrefabs/Partner_" + (2001 + i), typeof(BoxCollider), typeof(Partner)).GetComponent<Partner>().partnerCreatPos = new Vector3(2 * i - 2, 0, 0);
        Prefab("config/PrefabManager", typeof(PrefabManager));
    }

    /// <summary>
    /// The shop. Gold tab: 1000 coins for 10 diamonds, then the coin packs (charges 50, 51); diamond tab: the diamond packs
    /// (charges 52, 53); gift tab: a slot for each of the seven packs it lists.
    /// </summary>
    static void Shop(PanelGameShop shop)
    {
        var gold = shop.goldScrollView;
        gold.goldBuyDatas = new[] { new GoldBuyData { buyNum = 1000, costType = PayTypeEnum.Diamond, buyItemEnum = ItemEnum.Coin, costNum = 10 },
            new GoldBuyData { buyNum = 30000, costType = PayTypeEnum.RMB, buyItemEnum = ItemEnum.Coin_30000 },
            new GoldBuyData { buyNum = 150000, costType = PayTypeEnum.RMB, buyItemEnum = ItemEnum.Coin_150000 } };
        gold.btnBuyTF = Kids<Button>(gold, "BtnBuy", 3);
        var diamond = shop.diamondScrollView;
        diamond.diamondBuyDatas = new[] { new DiamondBuyData { buyNum = 20, costType = PayTypeEnum.RMB, buyItemEnum = ItemEnum.Diamond_20 },
            new DiamondBuyData { buyNum = 180, costType = PayTypeEnum.RMB, buyItemEnum = ItemEnum.Diamond_180 } };
        diamond.btnBuyTF = Kids<Button>(diamond, "BtnBuy", 2);
        var gift = shop.giftScrollView;
        gift.columns = Objs(gift, "Column", 7);
        gift.itemImgSprs = Rows(7, i => (Texture)new Texture2D(1, 1));
        gift.itemImgs = Rows(7, i => Make("Img", gift.columns[i].transform, true, typeof(RawImage)).GetComponent<RawImage>());
        gift.btnBuyTF = Rows(7, i => Make("BtnBuy", gift.columns[i].transform, true, typeof(Button)).GetComponent<Button>());
        gift.alreadyBuyTF = Rows(7, i => Make("Bought", gift.columns[i].transform, true).transform);
        gift.priceNum = Rows(7, i => Make("Price", gift.columns[i].transform, true, typeof(SpriteNumber)).GetComponent<SpriteNumber>());
    }

    /// <summary>The tutorial's finger and dialog boxes: UI objects (its code sets their anchored or local positions).</summary>
    static void TeachFinger(PanelTeach teach)
    {
        teach.teachFingerTX = Make("teachFingerTX", teach.transform, true, typeof(RectTransform)).transform;
        teach.teachDialogDaTF = Make("teachDialogDaTF", teach.transform, false, typeof(RectTransform)).transform;
        teach.teachDialogErTF = Make("teachDialogErTF", teach.transform, false, typeof(RectTransform)).transform;
    }

    /// <summary>
    /// The menus' inspector tables on GameData's managers. Lucky draw: a normal draw costs 100 coins for one reward (the
    /// first ever 5 diamonds, then 150 coins), a special one 50 diamonds for five (40 coins each, one of them a fixed 20 or
    /// 10 diamonds), two of each a day. Tutorial: a row for each step the code asks about, once each; the first chapter
    /// teaches the controls, the second the transformation, the third the death steps. Story: two lines at the start of
    /// the second chapter. Month card:
    /// one row for the daily kind, three for the one-off kind's prices.
    /// </summary>
    static void MenuTables(GameObject gameData)
    {
        gameData.GetComponent<InitSet>().LimitLuckNum = 2;
        var lucky = gameData.GetComponent<LuckyData>();
        lucky.costLuckyDatas = new[] { new CostLuckyDatas { payType = PayTypeEnum.Coin, findNums = 1, costNums = 100 },
            new CostLuckyDatas { payType = PayTypeEnum.Diamond, findNums = 5, costNums = 50 } };
        lucky.nomalRewardDatas = new() { Reward(ItemEnum.Diamond, 5, 0), Reward(ItemEnum.Coin, 150, 100) };
        lucky.specialRewardDatas = new() { Reward(ItemEnum.Coin, 40, 100) };
        lucky.fixRewardDatas = new() { Reward(ItemEnum.Diamond, 20, 50), Reward(ItemEnum.Diamond, 10, 50) };

        gameData.GetComponent<TeachMgr>().teachControl = new[] {
            Teach(TeachEnum.Teach_Move, 1, "拖动摇杆移动"), Teach(TeachEnum.Teach_Attack, 1, "点击攻击"),
            Teach(TeachEnum.Teach_Tank1_Skill, 1, "点击释放技能"), Teach(TeachEnum.Teach_SaveAnimal1, 1, "救出了小动物", TeachDialogEnum.Dialog_Role1),
            Teach(TeachEnum.Teach_SaveAnimal2, 1, "继续前进", TeachDialogEnum.Dialog_Role2), Teach(TeachEnum.龙神机甲变身, 2, "点击变身"),
            Teach(TeachEnum.Teach_YSQ, 3, "点击红包"), Teach(TeachEnum.Teach_Dead_UP, 3, "升级后复活"),
            Teach(TeachEnum.Teach_FreeUp, 3, "免费升级"), Teach(TeachEnum.Teach_Relive_Free, 3, "免费修复"),
            Teach(TeachEnum.Teach_UpLV_Back, 3, "返回继续"), Teach(TeachEnum.Teach_TryRole1, -1, "试用新角色", TeachDialogEnum.Dialog_Role1),
            Teach(TeachEnum.Teach_TryRole2, -1, "点击试用", TeachDialogEnum.Dialog_Role2), Teach(TeachEnum.Teach_FlyModelSkill, -1, "点击飞机技能"),
            Teach(TeachEnum.Teach_FlyModelMove, -1, "拖动飞机躲避") };

        gameData.GetComponent<StoryDialogMgr>().storyDialog = new[] { new StroyDialog { chapterI = 2, dialogPath = DialogPath.Path_ChapterStart,
            dialogList = new[] { new DialogDetails { roleType = DialogRole.Role1, dialogTx = "出发！" },
                new DialogDetails { roleType = DialogRole.Role2, dialogTx = "跟上！" } } } };

        var month = gameData.GetComponent<MonthGiftManager>();
        month.coinAwardOfCM = new[] { new MonthGiftManager.MonthAward { firstAwardCount = 10000, normalAwardCount = 1000 } };
        month.diaAwardOfCM = new[] { new MonthGiftManager.MonthAward { firstAwardCount = 100, normalAwardCount = 10 } };
        month.titleOfCM = new[] { "月卡" };
        month.moneyOfCM = month.yuanJiaOfCM = new[] { 10 };
        month.coinTitalOfCM = new[] { 40000 };
        month.diaTitalOfCM = new[] { 400 };
        month.btnImgOfCM = Blanks<Sprite>(1);
        month.coinAwardOfCU = Rows(3, i => month.coinAwardOfCM[0]);
        month.diaAwardOfCU = Rows(3, i => month.diaAwardOfCM[0]);
        month.titleOfCU = Rows(3, i => "月卡");
        month.moneyOfCU = month.yuanJiaOfCU = new[] { 10, 20, 30 };
        month.coinTitalOfCU = new[] { 40000, 80000, 120000 };
        month.diaTitalOfCU = new[] { 400, 800, 1200 };
        month.btnImgOfCU = Blanks<Sprite>(3);
    }

    static RewardDatas Reward(ItemEnum item, int nums, int percent) => new RewardDatas { getItemId = item, rewardNums = nums, percent = percent };

    /// <summary>A tutorial step shown once in the given chapter (1 is the first; -1 any), pointing at its button.</summary>
    static TeachControl Teach(TeachEnum step, int chapter, string word, TeachDialogEnum dialog = TeachDialogEnum.Dialog_Nomal_Da) =>
        new TeachControl { teachEnum = step, teachChaperI = chapter, teachMaxTime = 1, teachWord = word, dialogEnum = dialog,
            beTeachBtn = dialog == TeachDialogEnum.Dialog_Nomal_Da, beTeachFinger = dialog == TeachDialogEnum.Dialog_Nomal_Da };

    /// <summary>
    /// The menu panels' slots and tables, as their prefabs hold them. Seven-day login: day i gives 100(i+1) coins (day 7 of
    /// the first week a tank instead). A heart costs 10 diamonds. The partner scene holds the partner models.
    /// </summary>
    static void MenuPanels(Transform canvas)
    {
        var seven = canvas.Find(PanelSevenLogin.panelName).GetComponent<PanelSevenLogin>();
        seven.normalRewardDatas = Rows(7, i => new PanelSevenLogin.RewardDatas { rewardType = ItemEnum.Coin, rewardNums = 100 * (i + 1) });
        var days = seven.loginReward;
        days.loginsTF = Kids<Transform>(days, "Day", 7);
        days.gousTF = Rows(7, i => Make("Tick", days.loginsTF[i], true).transform);
        days.rewardNumsTX = Rows(7, i => Make("Num", days.loginsTF[i], true, typeof(Text)).GetComponent<Text>());
        days.daysTF = Rows(7, i => { var d = Make("Mark", days.loginsTF[i], true).transform; Kids<Transform>(d, "State", 3); return d; });

        var get = canvas.Find(PanelLuckyGet.panelName).GetComponent<PanelLuckyGet>();
        get.rewardItems = Kids<Transform>(get, "Reward", 5);
        foreach (var item in get.rewardItems) Make("huode", item, true);
        get.rewardItemImg = Rows(5, i => Make("Img", get.rewardItems[i], true, typeof(Image)).GetComponent<Image>());
        get.rewardItemNum = Rows(5, i => Make("Num", get.rewardItems[i], true, typeof(Text)).GetComponent<Text>());

        var story = canvas.Find(PanelStoryDialog.panelName).GetComponent<PanelStoryDialog>();
        story.dialogDetailsTF = Rows(2, i => new PanelStoryDialog.DialogTF { dialogRole = Make("Role" + i, story.transform, true).transform,
            dialogText = Make("Text" + i, story.transform, true, typeof(DoDialogAni)).GetComponent<DoDialogAni>() });
        TeachFinger(canvas.Find("PanelTeach").GetComponent<PanelTeach>());

        canvas.Find(PanelHeartTips.panelName).GetComponent<PanelHeartTips>().HEART_COST_NUM = 10;
        canvas.Find(PanelGiftNoNormal.panelName).GetComponent<PanelGiftNoNormal>().giftShows = Objs(canvas.Find(PanelGiftNoNormal.panelName), "Show", 5);
        canvas.Find(PanelGiftQGLW.panelName).GetComponent<PanelGiftQGLW>().costImgItems = Blanks<Sprite>(2);
        var ysq = canvas.Find(PanelGiftYSQ.panelName).GetComponent<PanelGiftYSQ>();
        ysq.freeGetData = new[] { new GameItemData { itemEnum = ItemEnum.Coin, itemNum = 500 }, new GameItemData { itemEnum = ItemEnum.Diamond, itemNum = 10 } };
        ysq.paymentData = new[] { new GameItemData { itemEnum = ItemEnum.Coin, itemNum = 5000 }, new GameItemData { itemEnum = ItemEnum.Diamond, itemNum = 100 } };
        ysq.itemsTF = Rows(2, i => (RectTransform)Make("Item" + i, ysq.itemsParentTF, true, typeof(RectTransform)).transform);
        ysq.itemImgs = Rows(2, i => Make("Img", ysq.itemsTF[i], true, typeof(Image)).GetComponent<Image>());
        ysq.itemNums = Rows(2, i => Make("Num", ysq.itemsTF[i], true, typeof(Text)).GetComponent<Text>());
        ysq.itemPartical = Rows(2, i => Make("Particle", ysq.itemsTF[i], true).transform);
        var vip = canvas.Find(PanelVip.panelName).GetComponent<PanelVip>();
        vip.buyNormalGiftList = Objs(vip, "Normal", 2);
        vip.buyMonthGiftList = Objs(vip, "Month", 2);

        // The calculator: a panel nothing opens; its keys are digits, then the operators, clear and equals.
        var calc = Make("JiSuanQiPanel", canvas, false, typeof(JiSuanQiPanel)).GetComponent<JiSuanQiPanel>();
        calc.calculatorList = Array.ConvertAll("0123456789+-*/c=".ToCharArray(), c => new Calculator { name = c.ToString(), isOperation = !char.IsDigit(c) });

        // The partner scene, shown while the garage's camera is off: its camera looks at the models from 6 in front.
        if (PartnerPort.self != null) return;
        var port = Make("PartnerPort", null, false, typeof(PartnerPort));
        var cam = Make("Camera", port.transform, true, typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -6);
        port.SetActive(true);
    }

    /// <summary>A button on a panel's own object.</summary>
    static Button Btn(Component on) => on.gameObject.AddComponent<Button>();

    /// <summary>A button router on its panel, given the buttons that are the panel's own objects (the others are plain buttons of their own).</summary>
    static void Router<T>(Component panel, Action<T> buttons) where T : Component
    {
        var router = panel.gameObject.AddComponent<T>();
        buttons(router);
        Wire(router);
    }

    /// <summary>
    /// The button routers on their panels, their buttons the panel's own objects where the panel names them too; the top bar
    /// on the main menu and on tank selection; the pause panel's back-to-menu tip, hidden. The buttons the inspector points
    /// at a panel's method (the main menu's start, the pause button, the pause panel's back) call it when clicked.
    /// </summary>
    static void Routers(Transform canvas)
    {
        var menu = canvas.Find("PanelMainMenu").GetComponent<PanelMainMenu>();
        Make("BtnStart", menu.transform, true, typeof(Button)).GetComponent<Button>().onClick.AddListener(menu.BtnStart);
        var tank = canvas.Find(PanelSelectTank.panelName).GetComponent<PanelSelectTank>();
        foreach (var screen in new Component[] { menu, tank }) Make("TopCompent", screen.transform, true, typeof(TopCompent));
        var t = tank.tanksBtnContrl;
        Router<BtnControlSelectTank>(tank, r => (r.btnStart, r.btnUnLock, r.btnRepair, r.btnUpgrade, r.btnMaxLevel) =
            (Btn(tank.btnStartTF), Btn(t.btnUnLock), Btn(t.btnRepair), Btn(t.btnUpdate), Btn(t.btnMaxLevel)));
        var plane = canvas.Find(PanelSelectPlane.panelName).GetComponent<PanelSelectPlane>();
        var p = plane.planeBtnContrl;
        Router<BtnControlSelectPlane>(plane, r => (r.btnStart, r.btnUnLock, r.btnRepair, r.btnUpgrade, r.btnMaxLevel) =
            (Btn(plane.btnStartTF), Btn(p.btnUnLock), Btn(p.btnRepair), Btn(p.btnUpdate), Btn(p.btnMaxLevel)));
        var tankUp = canvas.Find(PanelTankUpdate.panelName).GetComponent<PanelTankUpdate>();
        t = tankUp.tanksBtnCntrl;
        Router<BtnControlTankUpdate>(tankUp, r => (r.btnBack, r.btnUnLock, r.btnUpLv, r.btnMaxLevel) =
            (Btn(tankUp.btnBackTF), Btn(t.btnUnLock), Btn(t.btnUpdate), Btn(t.btnMaxLevel)));
        var planeUp = canvas.Find(PanelPlaneUpdate.panelName).GetComponent<PanelPlaneUpdate>();
        p = planeUp.planeBtnContrl;
        Router<BtnControlPlaneUpdate>(planeUp, r => (r.btnBack, r.btnUnLock, r.btnUpLv, r.btnMaxLevel) =
            (Btn(planeUp.btnBackTF), Btn(p.btnUnLock), Btn(p.btnUpdate), Btn(p.btnMaxLevel)));
        var map = canvas.Find(PanelSelectChapter.panelName).GetComponent<PanelSelectChapter>();
        Router<BtnControlSelectChapter>(map, r => (r.btnStart, r.btnLeft, r.btnRight, r.btnEndless) =
            (Btn(map.btnStartTF), map.chapterMap.btnLeft, map.chapterMap.btnRight, Btn(map.btnEndLess)));
        var goal = canvas.Find(PanelLevelGoal.panelName).GetComponent<PanelLevelGoal>();
        var push = goal.goalPush.pushRoleShow.pushBtnContrl;
        Router<BtnControlLevelGoal>(goal, r => (r.btnStart, r.btnBack, r.btnUnLock, r.btnUpLv, r.btnRepair) =
            (Btn(goal.btnStartTF), Btn(goal.btnExitTF), Btn(push.unLockBtn), Btn(push.upLVBtn), Btn(push.repairBtn)));
        var endlessGoal = canvas.Find(PanelLevelGoalEndLess.panelName).GetComponent<PanelLevelGoalEndLess>();
        push = endlessGoal.goalPush.pushRoleShow.pushBtnContrl;
        Router<BtnControlLevelGoalEndLess>(endlessGoal, r => (r.btnEndless, r.btnBack, r.btnUnLock, r.btnUpLv, r.btnRepair) =
            (Btn(endlessGoal.btnStartTF), Btn(endlessGoal.btnExitTF), Btn(push.unLockBtn), Btn(push.upLVBtn), Btn(push.repairBtn)));
        var success = canvas.Find(PanelGameSuccess.panelName).GetComponent<PanelGameSuccess>();
        var s = success.settleBtnContrl;
        Router<BtnControlGameSuccess>(success, r => (r.btnNext, r.btnUnLock, r.btnUpLV, r.btnRepair) =
            (Btn(success.btnNextTF), Btn(s.btnUnLock), Btn(s.btnUpLv), Btn(s.btnRepair)));
        var fail = canvas.Find(PanelGameFail.panelName).GetComponent<PanelGameFail>();
        s = fail.settleBtnContrl;
        Router<BtnControlGameFail>(fail, r => (r.btnUnLock, r.btnUpLV, r.btnRepair) = (Btn(s.btnUnLock), Btn(s.btnUpLv), Btn(s.btnRepair)));
        var settle = canvas.Find(PanelEndLessSettle.panelName).GetComponent<PanelEndLessSettle>();
        s = settle.settleBtnContrl;
        Router<BtnControlEndLessSettle>(settle, r => (r.btnNext, r.btnUnLock, r.btnUpLV, r.btnRepair) =
            (Btn(settle.btnNextTF), Btn(s.btnUnLock), Btn(s.btnUpLv), Btn(s.btnRepair)));

        var hud = canvas.Find(GamePanel.panelName).GetComponent<GamePanel>();
        hud.pauseObj.AddComponent<Button>().onClick.AddListener(hud.stopGame);
        Make("BtnBack", hud.stopPanel, true, typeof(Button)).GetComponent<Button>().onClick.AddListener(hud.reStartGame);
        hud.backMainMenuTip.gameObject.SetActive(false);
        Wire(hud.backMainMenuTip.gameObject.AddComponent<BackMainMenuTip>());
    }
}
