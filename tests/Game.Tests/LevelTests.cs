// Tests of the level jobs 15-25: chapter map, level start, repair, HUD, combat, enemies, objectives, fly mode, revive, fail, win.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static GameObject assets;
    static UnityAction<Scene, LoadSceneMode> sceneHook;

    static T[] Rows<T>(int n, Func<T> row) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = row(); return a; }
    static Transform[] Kids(Component owner, int n) => Rows(n, () => Scenes.Make("slot", owner.transform, true).transform);
    static Text[] Texts(Component owner, int n) => Rows(n, () => Scenes.Make("Text", owner.transform, true, typeof(Text)).GetComponent<Text>());
    static RepairCostData Repair(int percent, int coins) => new RepairCostData { repairPercent = percent, costType = PayTypeEnum.Coin, costNum = coins };

    // A prefab (not in the code), kept under an inactive holder as assets are.
    static GameObject Prefab(string name, params Type[] components)
    {
        if (!assets) { assets = Scenes.Make("Assets", null, false); UnityEngine.Object.DontDestroyOnLoad(assets); }
        return Scenes.Make(name, assets.transform, true, components);
    }

    // Boots, then sets what the inspector and prefabs give (not in the code): three chapters of one goal, with stars for
    // clears within 60 s and 30 s; tank 0's and plane 0's numbers and saved HP; repair prices by HP bracket; five roles'
    // display and price rows; rescue-combo steps; win and star sounds; five tanks with a skill, the plane, the HP bar,
    // damage numbers, the fly-mode cloud, an enemy, the showcase models; the HUD's parts and skill sounds; the role
    // displays' slots, goal rows and reward slots of every panel.
    static void Start(ChapterTargetType goal = ChapterTargetType.Reach_End)
    {
        Boot();
        var stars = Rows(3, () => new ChapterMgr.LevelStarsCondition());
        stars[1].conditionNum = 60; stars[2].conditionNum = 30;
        ChapterMgr.self.chaptersCtrl = Rows(3, () => new ChapterMgr.ChapterContrl { chapterName = "Chapter0", chapterType = goal, limitTime = 2, levelStarsCondition = stars });
        ChapterMgr.self.ComboEnemyConfigues = new ChapterMgr.ComboEnemyConfs { ComboEnemyConf = Rows(2, () => new ChapterMgr.ComboEnemyConfs.ComboEnemyConfigue()), MaxComboIntervalAdd = 5 };
        var tank = Data.self.PlayerPropertys[0];
        tank.BaseHp = 100; tank.MinDamagePercent = 1; tank.MaxDamagePercent = 1.5f;
        tank.SkillPropertys = new[] { new Data.PlayerProperty.SkillProperty { SkillCD = 3 } };
        Data.self.FollowCPropertys[0].SkillPropertys = new[] { new Data.PlayerProperty.SkillProperty { SkillCD = 4 } };
        Data.self._savePlayers[0].Hp = Data.self._savePlayers[0].MaxHp = 100;
        Data.self._saveFollowC[0].Hp = Data.self._saveFollowC[0].MaxHp = 50;
        var rc = RoleCostData.self;
        rc.repairCost = new[] { Repair(80, 10), Repair(50, 20), Repair(0, 30) };
        rc.MaxLevel = 5;
        rc.upLVCost = Rows(5, () => new CostDatas());
        rc.buyTankCost = rc.buyPlaneCost = Rows(5, () => new RoleCost { buyRoleCost = new CostDatas() });
        rc.tankProperty = rc.planeProperty = Rows(5, () => new RoleProperty());
        SoundEffectMgr.self.E_Pass_Level = SoundEffectMgr.self.E_Settle_Star = new AudioClip[3];
        Constant.self.starLvImg = new Sprite[5];

        int id = 0;
        GamePlayers.self.players = Rows(5, () =>
        {
            var player = Prefab("Tank", typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(Player)).GetComponent<Player>();
            player.gameObject.layer = Data.self.playerLayer;
            player.id = id++;
            player.MySkill = new[] { new Player.TSkill { SkillTF = Scenes.Make("Skill0", player.transform, false).transform } };
            player.reviveAC = player.DeadAudio = new AudioClip[1];
            return player.gameObject;
        });
        var plane = Prefab("Plane", typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(FollowC)).GetComponent<FollowC>();
        plane.reviveAC = new AudioClip[1];
        GamePlayers.self.followCs = new[] { plane };
        Data.self.BiontHpObj = Prefab("BiontHp", typeof(BiontHp));
        Data.self.BiontHpObj.GetComponent<BiontHp>().HpSprite = new Sprite[3];
        Data.self.uiHurtNumObj = Prefab("HurtNum", typeof(UINumber));
        Data.self.uiCriticalHurtNumObj = Prefab("CritNum", typeof(UINumber));
        Data.self.FlyModelChangeAni = Prefab("Cloud", typeof(Animator));
        var enemy = Prefab("Enemy", typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(Enemy)).GetComponent<Enemy>();
        enemy.gameObject.layer = Data.self.enemyLayer;
        enemy.baseBlood = 100; enemy.bloodAdd = 10;

        var hud = UiMgr.self.GetPanel(GamePanel.panelName).GetComponent<GamePanel>();
        hud.playerSkillBtn = Rows(4, () => Scenes.Make("Skill", hud.transform, true, typeof(Image), typeof(Button)).GetComponent<Button>());
        hud.playerSkillCDTmImage = Rows(4, () => Scenes.Make("CD", hud.transform, true, typeof(Image)).GetComponent<Image>());
        hud.joystick.joystickCenter.gameObject.AddComponent<Image>();
        Kids(hud.joystick.leftFlag, 2); Kids(hud.joystick.rightFlag, 2);
        hud.bossHp.nameImg = new Sprite[8];
        hud.stopPanel.gameObject.SetActive(false);
        UiMgr.self.playerSkillAudios = new[] { new UiMgr.PlayerSkillAudio { audioClips = new AudioClip[2] } };

        var canvas = UiMgr.self.uiCanvas;
        foreach (var t in canvas.GetComponentsInChildren<ShowTanks>(true)) { t.uiTanks = Kids(t, 5); t.tanksItem = Kids(t, 5); }
        foreach (var p in canvas.GetComponentsInChildren<ShowPlanes>(true)) { p.uiPlane = Kids(p, 5); p.planesItems = Kids(p, 5); }
        foreach (var t in canvas.GetComponentsInChildren<SettleTarget>(true)) { t.targetList = Kids(t, 3); t.targetGet = Kids(t, 3); t.targetTexts = Texts(t, 3); }
        foreach (var r in canvas.GetComponentsInChildren<SettleReward>(true)) { r.rewardItems = Kids(r, 2); r.particles = Kids(r, 2); r.rewardNums = Texts(r, 2); }
        foreach (var s in canvas.GetComponentsInChildren<SortCompent>(true))
        {
            s.textColor = new Color[5];
            s.sortNameUI.gameObject.AddComponent<Outline>();
            s.roleLvTX.gameObject.AddComponent<Outline>();
        }
    }

    // When "Chapter0" loads, its own objects: the camera (looking along -x at the z-scrolling level), the start point, `extra`.
    static void ChapterScene(Action extra)
    {
        SceneManager.sceneLoaded -= sceneHook;
        sceneHook = (scene, mode) =>
        {
            if (scene.name != "Chapter0") return;
            SceneManager.sceneLoaded -= sceneHook;
            var cam = Scenes.Make("Main Camera", null, false, typeof(Camera), typeof(CameraMgr));
            cam.tag = "MainCamera";
            cam.transform.rotation = Quaternion.Euler(0, -90, 0);
            cam.GetComponent<CameraMgr>().Orideepth = 20;
            cam.SetActive(true);
            Scenes.Make("StartPoint", null, true).transform.position = new Vector3(0, 0, 5);
            extra?.Invoke();
        };
        SceneManager.sceneLoaded += sceneHook;
    }

    // Starts chapter 0 through ChapterMgr.loadGameLevel (job 16's level start). The animator controller and the start dialog are
    // assets: the entrance state is played, and the dialog's end does what Player does after it (clock and controls on).
    static void Play(ChapterTargetType goal = ChapterTargetType.Reach_End, Action extra = null)
    {
        Start(goal);
        ChapterScene(extra);
        ChapterMgr.self.loadGameLevel(0);
        Frames(70);
        Player.self.myAnimator.Play("ShowTankCome");
        Frames(1);
        Assert.False(Player.self.isShowTank);
        ChapterMgr.self.GameStart = true;
        Player.self.IsDisControl = false;
        Data.self.beBtnDisable = false;
    }

    // The physics message a trigger gets when `by` enters it.
    static void Hit(Component trigger, Component by) =>
        trigger.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trigger, new object[] { by.GetComponent<Collider>() });

    // The chapter select as its prefab holds it: the red-packet button, the map's 25 chapter buttons (5 areas of 5, three stars
    // each), the button art per lock state; the map numbers them in its Awake, when the panel first opens.
    static ChapterItem[] ChapterSelect()
    {
        var select = UiMgr.self.GetPanel(PanelSelectChapter.panelName).GetComponent<PanelSelectChapter>();
        Scenes.Wire(select.btnYSQTF.gameObject.AddComponent<BtnYSQ>());
        select.chapterImgType = new[] { new PanelSelectChapter.ChapterBtnType { targetType = ChapterTargetType.Reach_End, chapterImg = Rows(3, () => new Sprite()) } };
        var map = select.chapterMap;
        for (int a = 0; a < 25; a++)
        {
            var area = a % 5 == 0 ? Scenes.Make("Area", map.chapters, true).transform : map.chapters.GetChild(a / 5);
            var item = Scenes.Make("Chapter", area, true, typeof(ChapterItem)).GetComponent<ChapterItem>();
            item.btn.gameObject.AddComponent<Image>();
            item.starsTF = Kids(item, 3);
        }
        PanelSelectChapter.OpenPanel(true);
        return map.chapterItem;
    }

    // The goal panel of the next chapter, opened by the chapter select's start button.
    static void Goal()
    {
        Start();
        ChapterSelect();
        ChapterScene(null);
        PanelSelectChapter.self.BtnStart();
    }

    [Fact]
    public void Chapter_map_marks_passed_next_and_locked_chapters_and_enters_only_up_to_the_next()
    {
        Start();
        GameDataSave.AddPassChapterI(2, true); // chapter 0 passed
        Data.self.chapterStars[0] = 2;
        var items = ChapterSelect();
        var art = PanelSelectChapter.self.chapterImgType[0].chapterImg;
        for (int i = 0; i < 3; i++) Assert.Same(art[2 - i], items[i].btn.GetComponent<Image>().sprite);
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(items[0].starsTF, t => t.gameObject.activeSelf));
        items[2].btn.onClick.Invoke();
        Assert.False(PanelLevelGoal.bePanelActive());
        items[1].btn.onClick.Invoke();
        Assert.True(PanelLevelGoal.bePanelActive());
        Assert.Equal(1, PlayerPrefs.GetInt("selectChapterI"));
    }

    [Fact]
    public void Level_start_loads_the_chapter_scene_with_tank_plane_and_HUD()
    {
        Goal();
        PanelLevelGoal.self.BtnStart(true, true);
        Frames(70);
        Assert.Equal("Chapter0", SceneManager.GetActiveScene().name);
        Assert.False(PanelLevelGoal.bePanelActive() || PanelSelectChapter.bePanelActive() || UiMgr.self.panelLoading.gameObject.activeSelf);
        Assert.True(GamePanel.bePanelActive());
        Assert.Equal(new Vector3(0, 0, 5), Player.self.transform.position);
        Assert.Equal(100, Player.self.curHp);
        Assert.Equal(50, FollowC.self.curHp);
    }

    [Fact]
    public void Broken_tank_must_be_repaired_for_the_0_percent_price_before_the_level_starts()
    {
        Goal();
        Data.self._savePlayers[0].Hp = 0;
        LItemManager.Instance.AddItem(2, 10);
        PanelLevelGoal.self.BtnStart(true, true);
        Assert.True(PanelGameRepair.self.gameObject.activeSelf);
        PanelGameRepair.self.BtnRepair(); // 10 coins of 30: nothing repaired, the coin offer opens
        Assert.Equal(10, Count(2));
        Assert.Equal(0, (int)Data.self._savePlayers[0].Hp);
        Assert.True(PanelRMBTips.bePanelActive());
        LItemManager.Instance.AddItem(2, 20);
        PanelGameRepair.self.BtnRepair();
        Assert.Equal(0, Count(2));
        Assert.Equal(100, (int)Data.self._savePlayers[0].Hp);
        Frames(70);
        Assert.Equal("Chapter0", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Repair_charges_the_HP_bracket_price_in_coins_and_restores_full_HP()
    {
        Start();
        Data.self._savePlayers[0].Hp = 60; // 60 %: the 50 % bracket, 20 coins
        LItemManager.Instance.AddItem(2, 25);
        PanelRepairTips.OpenPanel(RoleType.T_Tank, 0);
        PanelRepairTips.self.BtnRepair();
        Assert.Equal(5, Count(2));
        Assert.Equal(100, (int)Data.self._savePlayers[0].Hp);
        Assert.False(PanelRepairTips.self.gameObject.activeSelf);
    }

    [Fact]
    public void HUD_skill_runs_its_cooldown_and_pause_stops_time()
    {
        Play();
        var hud = GamePanel.self;
        var skill = Player.self.MySkill[0].SkillTF.gameObject;
        hud.SetReleaseSkills(0);
        Frames(1);
        Assert.True(skill.activeSelf);
        Assert.InRange(hud.playerSkillIsInCD[0], 2.9f, 3f);
        skill.SetActive(false);
        hud.SetReleaseSkills(0); // cooling down: refused
        Frames(1);
        Assert.False(skill.activeSelf);
        Frames(90);
        Assert.Equal(0f, hud.playerSkillIsInCD[0]);
        hud.stopGame();
        Assert.True(hud.stopPanel.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        hud.continueGame();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Player_bullet_rolls_its_damage_and_the_enemy_loses_it_with_a_matching_number()
    {
        Enemy enemy = null;
        Play(extra: () =>
        {
            enemy = UnityEngine.Object.Instantiate(EnemyPrefab.gameObject, new Vector3(0, 0, 5), Quaternion.identity).GetComponent<Enemy>();
            enemy.SpawnInit(false, IdleType.Idle0);
        });
        var bullet = Prefab("Bullet", typeof(BoxCollider), typeof(Bullet0)).GetComponent<Bullet0>();
        bullet.AttackBase = 10; // ×1 to ×1.5 (tank 0): 10-14, a crit above 10
        bullet = UnityEngine.Object.Instantiate(bullet.gameObject).GetComponent<Bullet0>();
        Frames(1);
        Hit(bullet, enemy);
        int dealt = enemy.maxHp - enemy.curHp;
        Assert.InRange(dealt, 10, 14);
        Assert.Equal(dealt > 10 ? "CritNum" : "HurtNum", Assert.Single(UnityEngine.Object.FindObjectsOfType<UINumber>()).transform.parent.name);
        // A plane's bullet rolls between the plane's own percents (its row: ×2 to ×2).
        Data.self.FollowCPropertys[0].MinDamagePercent = Data.self.FollowCPropertys[0].MaxDamagePercent = 2;
        bullet = Prefab("Bullet", typeof(BoxCollider), typeof(Bullet0)).GetComponent<Bullet0>();
        bullet.AttackBase = 10;
        bullet.selfType = Bullet.SelfType.FollowC;
        bullet = UnityEngine.Object.Instantiate(bullet.gameObject).GetComponent<Bullet0>();
        Frames(1);
        int hp = enemy.curHp;
        Hit(bullet, enemy);
        Assert.Equal(20, hp - enemy.curHp);
    }

    [Fact]
    public void Before_the_first_clear_the_tank_takes_no_damage_below_80_percent()
    {
        Play();
        var tank = Player.self;
        tank.SetReceiveAttack(30, Vector3.zero, false);
        Assert.Equal(70, tank.curHp);
        tank.SetReceiveAttack(30, Vector3.zero, false);
        Assert.Equal(70, tank.curHp);
        GameDataSave.AddPassChapterI(1, false);
        tank.SetReceiveAttack(30, Vector3.zero, false);
        Assert.Equal(40, tank.curHp);
    }

    static Enemy EnemyPrefab => assets.transform.Find("Enemy").GetComponent<Enemy>();

    // The level's last fighting room: two open doors, one wave of `enemies` and, if given, `boss` (spawned at the room).
    static EnemyCreat Room(GameObject boss, params GameObject[] enemies)
    {
        var room = Scenes.Make("Room", null, false, typeof(BoxCollider), typeof(EnemyCreat)).GetComponent<EnemyCreat>();
        room.DoorTFs = Kids(room, 2);
        foreach (var door in room.DoorTFs) door.gameObject.SetActive(false);
        var bosses = boss ? new[] { new EnemyCreat.BossClass { Obj = boss, enemyCreatPosition = room.transform } } : new EnemyCreat.BossClass[0];
        room.EnemyWaves = new[] { new EnemyCreat.Wave { Enemys = Array.ConvertAll(enemies, e => new EnemyClass { Obj = e }), BossEnemys = bosses } };
        room.isEndAttackRoom = true;
        room.gameObject.SetActive(true);
        return room;
    }

    // Enters a boss room whose boss prefab (the animator on its model, a child, as the bosses' behaviours expect) `setup`
    // gives its inspector numbers, with the chapter's HP-bar base for its type (inspector data); returns the boss after
    // its 2.5 s warning.
    static T BossRoom<T>(Action<T> setup) where T : Biont
    {
        EnemyCreat room = null;
        Play(extra: () =>
        {
            ChapterMgr.self.chaptersCtrl[0].BossHpConfigues = new[] { new ChapterMgr.ChapterContrl.BossHPConf { BossHpOfOne = 10 } };
            var prefab = Prefab(typeof(T).Name, typeof(Rigidbody), typeof(CapsuleCollider), typeof(T)).GetComponent<T>();
            Scenes.Make("Model", prefab.transform, true, typeof(Animator));
            prefab.gameObject.SetActive(false); // saved inactive: enabled only when spawned (Boss0_0 counts itself then)
            setup(prefab);
            room = Room(prefab.gameObject);
        });
        GamePanel.self.bossHp.hpImgs = new Sprite[6]; // the boss bar's art, one per bar count
        Hit(room, Player.self);
        Frames(2);
        Engine.Step(3f);
        Frames(2);
        return Assert.IsType<T>(Assert.Single(room.biontCreated));
    }

    // What the animator controller does while `state` is current (none runs here): plays its clip, enters the state's
    // behaviour, and updates it once the clip has played through.
    static void Clip(Biont b, string state, StateMachineBehaviour behaviour)
    {
        var a = b.myAnimator;
        a.Play(state, -1, 0);
        behaviour.OnStateEnter(a, a.GetCurrentAnimatorStateInfo(0), 0);
        Engine.Step(1f);
        behaviour.OnStateUpdate(a, a.GetCurrentAnimatorStateInfo(0), 0);
    }

    static void Hurt(Biont b, int damage) => b.SetReceiveAttack(damage, Vector3.zero, false);

    [Fact]
    public void Ground_BossFly_is_invincible_until_its_taunt_ends_and_its_death_ends_the_boss_fight_and_wins()
    {
        var boss = BossRoom<BossFly>(b => { b.objEnum = ObjectEnum.OBJ_Boss; b.baseHp = 100; }); // inspector data
        Assert.Equal(1f, Data.self.curAttackBossNum);
        Assert.Equal(ObjectBase.StateEnum.Transform, boss.curStateType);
        Hurt(boss, 30);
        Assert.Equal(100, boss.curHp);
        Clip(boss, "Transform", new TransformBossFly());
        Assert.Equal(ObjectBase.StateEnum.Provocation, boss.curStateType);
        Clip(boss, "Provocation", new ProvocationBossFly());
        Assert.Equal(ObjectBase.StateEnum.Idle, boss.curStateType);
        Assert.False(Data.self.beBtnDisable);
        Hurt(boss, 30);
        Assert.Equal(70, boss.curHp);
        Hurt(boss, 9999);
        Assert.Equal(ObjectBase.StateEnum.Dead, boss.curStateType);
        boss.myAnimator.Play("Dead", -1, 1); // its death clip played through
        Frames(3);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(0f, Data.self.curAttackBossNum);
        Assert.True(Data.self.isGameWin);
    }

    [Fact]
    public void Boss0_0_walks_in_invincible_then_dies_to_damage_and_its_death_wins()
    {
        var boss = BossRoom<Boss0_0>(b => { b.isBoss = true; b.baseBlood = 100; b.MoveSpeed = 1000; }); // inspector data
        Assert.Equal(1f, Data.self.curAttackBossNum);
        Hurt(boss, 30);
        Assert.Equal(100, boss.curHp);
        Clip(boss, "Enter", new EnterBoss0_0());
        Clip(boss, "Walk", new WalkBoss0_0());
        Assert.False(Player.self.IsDisControl);
        Hurt(boss, 30);
        Assert.Equal(70, boss.curHp);
        Hurt(boss, 9999);
        Frames(3);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(0f, Data.self.curAttackBossNum);
        Assert.True(Data.self.isGameWin);
    }

    // The success panel once its goal rows show (after 1.9 s, a wait polled each frame).
    static SettleTarget Settled()
    {
        Frames(40);
        Engine.Steps(5, 1f);
        Assert.True(PanelGameSuccess.bePanelActive());
        var target = PanelGameSuccess.self.settleTarget;
        Assert.True(target.targetGet[0].gameObject.activeSelf);
        return target;
    }

    [Fact]
    public void Reaching_the_win_point_wins_with_the_goal_met()
    {
        WinPoint point = null;
        Play(extra: () => point = Scenes.Make("WinPoint", null, true, typeof(BoxCollider), typeof(WinPoint)).GetComponent<WinPoint>());
        Hit(point, Player.self);
        Assert.True(Data.self.isGameWin && Player.self.IsDisControl);
        Assert.Equal("1.抵达终点", Settled().targetTexts[0].text);
    }

    [Fact]
    public void Smashing_the_chapters_cage_frees_its_squirrel_and_wins()
    {
        EnemyCreat room = null;
        Play(ChapterTargetType.SmashCage, () =>
        {
            ChapterMgr.self.chaptersCtrl[0].smashCageNum = 1; // inspector data
            var cage = Prefab("Cage", typeof(CapsuleCollider), typeof(Cage));
            Scenes.Make("Squirrel", cage.transform, true, typeof(Animator), typeof(Squirrel)); // its prisoner
            room = Room(null, cage);
            room.isEndAttackRoom = false; // only the cage wins
        });
        Hit(room, Player.self);
        Frames(3);
        var cage = Assert.IsType<Cage>(Assert.Single(room.biontCreated));
        Engine.Step(1f); // its "Up" clip: invincible until it ends
        Frames(1);
        Hurt(cage, 9999);
        Assert.False(Data.self.isGameWin);
        Engine.Step(1f); // its "Dead" clip
        Frames(1);
        Assert.True(Data.self.isGameWin);
        Assert.Equal("1.拯救1只小动物", Settled().targetTexts[0].text);
    }

    [Fact]
    public void Last_room_closes_its_doors_spawns_its_wave_with_chapter_scaled_HP_and_its_clear_wins()
    {
        EnemyCreat room = null;
        Play(extra: () =>
        {
            room = Room(null, EnemyPrefab.gameObject);
            ChapterMgr.self.chaptersCtrl[0].chapterLv = 2;
        });
        Hit(room, Player.self);
        Frames(3);
        var enemy = Assert.IsType<Enemy>(Assert.Single(Data.self.curGroundEnemyBionts));
        Assert.Equal(120, enemy.maxHp);
        Assert.True(room.DoorTFs[0].gameObject.activeSelf && room.DoorTFs[1].gameObject.activeSelf);
        enemy.SetReceiveAttack(9999, Vector3.zero, false);
        enemy.ShowDead(); // the death animation's end (an animation event)
        Frames(3);
        Assert.True(Data.self.isGameWin);
        Assert.False(room.DoorTFs[0].gameObject.activeSelf);
        Frames(40);
        Assert.True(PanelGameSuccess.bePanelActive());
    }

    [Fact]
    public void Timed_chapter_offers_revive_when_time_runs_out_with_the_plane_down_and_wins_once_it_is_back()
    {
        Play(ChapterTargetType.Limit_Time);
        GameDataSave.AddPassChapterI(1, false);
        LItemManager.Instance.AddItem(2, 30);
        Frames(30);
        Assert.False(Data.self.isGameWin);
        FollowC.self.isDead = true;
        Frames(40);
        Assert.False(Data.self.isGameWin);
        Assert.True(PanelGameRelive.bePanelActive());
        PanelGameRelive.self.BtnRelive();
        Assert.Equal(0, Count(2));
        Frames(2);
        Assert.True(Data.self.isGameWin);
    }

    [Fact]
    public void Fly_mode_takes_the_plane_up_and_clearing_the_fly_waves_wins()
    {
        FlyShootModel model = null;
        Play(extra: () =>
        {
            model = Scenes.Make("FlyShootModel", null, true, typeof(FlyShootModel)).GetComponent<FlyShootModel>();
            Scenes.Wire(model.flyEnemyWave.AddComponent<FlyEnemyWave>()); // its waves: none left
        });
        ChapterMgr.self.ShowFlyShootModel();
        Assert.True(Data.self.beFlyModel);
        Assert.Equal(FollowC.StateEnum.FlyShoot_Fly, FollowC.self.curStateType);
        Frames(2);
        Assert.False(Data.self.isGameWin);
        model.SetFlyModel(FlyModelState.Fly_Run);
        Frames(2);
        Assert.True(Data.self.isGameWin);
    }

    [Fact]
    public void Dead_tank_revives_for_the_last_repair_price_in_coins()
    {
        Play();
        GameDataSave.AddPassChapterI(1, false); // past the first clear's damage cap
        LItemManager.Instance.AddItem(2, 40);
        Player.self.SetReceiveAttack(1000, Vector3.zero, false);
        Frames(5);
        Assert.True(PanelGameRelive.bePanelActive());
        Assert.Equal(0f, Time.timeScale);
        PanelGameRelive.self.BtnRelive();
        Assert.Equal(10, Count(2));
        Assert.False(Player.self.isDead);
        Assert.Equal(100, Player.self.curHp);
        Assert.False(PanelGameRelive.bePanelActive());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void First_death_under_the_death_tutorial_revives_free()
    {
        Play();
        GameDataSave.AddPassChapterI(1, false);
        TeachMgr.self.teachControl = new[] { new TeachControl { teachEnum = TeachEnum.Teach_Dead_UP, teachChaperI = -1, teachMaxTime = 1 } }; // inspector data
        Hurt(Player.self, 1000);
        Frames(5);
        Assert.True(PanelGameRelive.bePanelActive() && PanelTeach.bePanelActive());
        PanelGameRelive.self.BtnRelive(); // no coins
        Assert.False(PanelRMBTips.bePanelActive());
        Assert.Equal(100, Player.self.curHp);
        Assert.False(PanelGameRelive.bePanelActive());
    }

    [Fact]
    public void Giving_up_opens_the_fail_panel_whose_retry_returns_to_tank_select_without_reward()
    {
        Play();
        GameDataSave.AddPassChapterI(1, false);
        Player.self.SetReceiveAttack(1000, Vector3.zero, false);
        Frames(5);
        PanelGameRelive.self.BtnBack();
        Assert.True(PanelGameFail.bePanelActive());
        PanelGameFail.self.BtnBack();
        Frames(70);
        Assert.Equal("Clear", SceneManager.GetActiveScene().name);
        Assert.True(PanelSelectTank.bePanelActive());
        Assert.False(PanelGameFail.bePanelActive());
        Assert.Equal(0, GameDataSave.GetPassChapterI());
        Assert.Equal(0, Count(2));
    }

    [Fact]
    public void First_win_pays_chapter_coins_and_diamonds_unlocks_the_next_chapter_and_saves_stars()
    {
        Play();
        ChapterMgr.self.chapterRewardBaseCoins = 100;
        ChapterMgr.self.chapterRewardDiamond.Add(new ChapterMgr.ChapterRewardDiamond { chapterI = 1, rewardNum = 3, percent = 100 });
        Engine.Step(45f); // 45 s of play: within 60 s, not 30 s
        GamePanel.self.showGameWin();
        Frames(40);
        Assert.True(PanelGameSuccess.bePanelActive());
        Assert.Equal(100, Count(2));
        Assert.Equal(3, Count(1));
        Assert.Equal(0, GameDataSave.GetPassChapterI());
        Assert.Equal(2, Data.self.chapterStars[0]);
    }

    [Fact]
    public void Replay_win_keeps_progress_and_the_best_stars()
    {
        Play();
        GameDataSave.AddPassChapterI(3, true); // chapters 0 and 1 passed
        Data.self.chapterStars[0] = 3;
        Engine.Step(100f);
        GamePanel.self.showGameWin();
        Frames(40);
        Assert.True(PanelGameSuccess.bePanelActive());
        Assert.Equal(1, GameDataSave.GetPassChapterI());
        Assert.Equal(3, Data.self.chapterStars[0]);
    }
}
