// Tests of the level jobs: chapter map, level start, repair, HUD, combat, enemies, objectives, fly mode, revive, fail, win.
// The chapters, prefabs and scenes are the start program's: chapter i's goal is Reach_End, Limit_Time, SmashCage, kill-all,
// boss, fly by i % 6; the tests pick chapters past the tutorials' (0, 1) unless they play the first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    const int Diamond = EItemType.HC, Coin = EItemType.TB;

    // Boots and starts chapter i through ChapterMgr.loadGameLevel, as the goal panel does.
    static void Play(int chapter)
    {
        Boot();
        Data.self.selectChapterI = chapter;
        ChapterMgr.self.loadGameLevel(chapter);
        Frames(70);
        Enter();
    }

    // What the animator controllers do (none runs here): the tank's entrance state, then the plane's, whose end starts
    // the start dialogue (a second each side) that hands over the controls.
    internal static void Enter()
    {
        while (PanelStoryDialog.bePanelActive()) PanelStoryDialog.self.BtnTouch(); // a chapter's opening story: tapped through
        Player.self.myAnimator.Play("ShowTankCome");
        Frames(1);
        Assert.False(Player.self.isShowTank);
        Clip(FollowC.self, "Come", new ComeFollowC { enterPosZ = 0.5f, enterSpeed = 1 });
        Engine.Steps(3, 1f);
        Frames(2);
        Assert.True(ChapterMgr.self.GameStart && !Player.self.IsDisControl);
    }

    // The physics message a trigger gets when `by` enters it.
    internal static void Hit(Component trigger, Component by) =>
        trigger.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trigger, new object[] { by.GetComponent<Collider>() });

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // Tap start, then the tank's, the plane's (turned to the given one, owned) and the chapter map's start: the next
    // chapter's goal panel, the one after the `passed` first.
    static void Goal(int passed = 0, int plane = 0)
    {
        Boot();
        GameDataSave.AddPassChapterI(passed + 1, true);
        if (plane > 0) GameDataSave.BuyRole(RoleType.T_Plane, plane);
        PanelMainMenu.self.BtnStart();
        PanelSelectTank.self.BtnStart(true);
        for (int i = 0; i < plane; i++) PanelSelectPlane.self.BtnRight();
        PanelSelectPlane.self.BtnStart(true);
        PanelSelectChapter.self.BtnStart();
        Assert.True(PanelLevelGoal.bePanelActive());
    }

    // The chapter after the `passed` first, started by taps from the main menu (which close the garage) and entered.
    static void Chapter(int passed, int plane = 0)
    {
        Goal(passed, plane);
        Frames(5); // its reveal
        PanelLevelGoal.self.BtnStart(true, true);
        Frames(70);
        Enter();
    }

    static void FirstChapter() => Chapter(0);

    static float Z => Player.self.transform.position.z;

    // A finger held right or left of the joystick for some frames, as the event system sends it. Meanwhile the plane's
    // animator runs its Stand and Follow states' behaviours (its others are not run here).
    static void Drive(bool right, int frames)
    {
        var stick = GamePanel.self.joystick;
        var finger = new PointerEventData { position = (stick.joystickRect.anchoredPosition + new Vector2(right ? 50 : -50, 0)) * Screen.width / 960 };
        var stand = new StandFollowC();
        var follow = new FollowFollowC();
        stick.OnInitializePotentialDrag(finger);
        for (int i = 0; i < frames; i++)
        {
            stick.OnDrag(finger);
            Frames(1);
            var plane = FollowC.self;
            var state = plane.myAnimator.GetCurrentAnimatorStateInfo(0);
            if (plane.curStateType == FollowC.StateEnum.Stand) stand.OnStateUpdate(plane.myAnimator, state, 0);
            if (plane.curStateType == FollowC.StateEnum.Follow) follow.OnStateUpdate(plane.myAnimator, state, 0);
        }
        stick.OnEndDrag(finger);
    }

    // Drives a second (8 a second) into the first chapter, past its lesson trigger: the moving lesson ends, and a second
    // later the attacking one opens, which frees left.
    static void FirstLesson()
    {
        FirstChapter();
        Drive(true, 30);
        Hit(Find<Teach>(), Player.self);
        Engine.Step(1f);
    }

    // Drives on to the first chapter's room and enters it: its enemy.
    static Biont FirstRoom()
    {
        FirstLesson();
        Drive(true, 30);
        return Spawned();
    }

    [Fact]
    public void Joystick_drives_the_first_chapter_between_its_gates_and_the_rooms_doors_to_the_win_point_followed_by_camera_and_plane()
    {
        FirstLesson();
        Assert.InRange(Z, 12.5f, 13.5f);
        Assert.InRange(CameraMgr.self.transform.position.z, Z - 1, Z);
        Assert.InRange(Z - FollowC.self.transform.position.z, 0, 5);
        Drive(false, 60);
        Assert.InRange(Z, 0.7f, 1.3f); // the start gate at 0; the tank is 1 wide
        Drive(true, 75);
        var room = Find<EnemyCreat>();
        var enemy = Spawned();
        Drive(true, 120);
        Assert.InRange(Z, 33.7f, 34.3f); // held by the room's doors, at 10 and 35 while its enemy (at the view's edge) lives
        Hurt(enemy, 9999);
        ((Enemy)enemy).ShowDead();
        Frames(3);
        Assert.False(room.DoorTFs[1].gameObject.activeSelf);
        for (int i = 0; i < 150 && Z < 60; i++) Drive(true, 1);
        Assert.InRange(Z, 60, 61);
        Hit(Find<WinPoint>(), Player.self); // reached
        Assert.True(Data.self.isGameWin);
    }

    [Fact]
    public void Held_attack_button_fires_the_tanks_shells_forward_and_one_reaching_the_rooms_enemy_takes_its_HP()
    {
        var enemy = FirstRoom();
        Assert.True(GamePanel.self.attackBtn.gameObject.activeSelf); // the attack lesson has opened
        GamePanel.self.AttackBtnDown();
        Frames(31); // the HUD passes the button on once a second
        Player.self.myAnimator.Play("Attack"); // the animator follows the attack state
        Frames(10);
        var shells = UnityEngine.Object.FindObjectsOfType<FlyBullet0>();
        Assert.True(shells.Length >= 2);
        var shell = shells.OrderBy(b => b.transform.position.z).First(); // the last fired
        float z = shell.transform.position.z;
        Frames(1);
        Assert.True(shell.transform.position.z > z);
        for (int i = 0; i < 30 && enemy.curHp == enemy.maxHp; i++) Frames(1);
        Assert.InRange(enemy.maxHp - enemy.curHp, 12, 17); // the first: the tank's 12 (10 +2 a level), rolled x1 to x1.5
    }

    [Fact]
    public void Keyboard_drives_while_D_is_held_attacks_while_J_is_held_and_casts_the_skill_when_1_is_released()
    {
        FirstLesson();
        float z = Z;
        Input.HoldKey(KeyCode.D);
        Frames(30);
        Assert.InRange(Z - z, 7.5f, 8.5f); // a second at 8
        Input.ReleaseKey(KeyCode.D);
        Frames(2);
        z = Z;
        Frames(10);
        Assert.Equal(z, Z);
        Input.HoldKey(KeyCode.J);
        Frames(2);
        Assert.Equal(Player.StateEnum.Attack, Player.self.curStateType);
        Input.ReleaseKey(KeyCode.J);
        Input.HoldKey(KeyCode.Alpha1);
        Frames(5);
        var skill = Player.self.MySkill[0].SkillTF.gameObject;
        Assert.False(skill.activeSelf);
        Input.ReleaseKey(KeyCode.Alpha1);
        Frames(5);
        Assert.True(skill.activeSelf);
    }

    [Fact]
    public void Chapter_map_marks_passed_next_and_locked_chapters_and_enters_only_up_to_the_next()
    {
        Boot();
        GameDataSave.AddPassChapterI(2, true); // chapter 0 passed
        Data.self.chapterStars[0] = 2;
        PanelSelectChapter.OpenPanel(true);
        var items = PanelSelectChapter.self.chapterMap.chapterItem;
        var art = PanelSelectChapter.self.chapterImgType; // per goal: chapters 0, 1, 2 have the first three
        for (int i = 0; i < 3; i++) Assert.Same(art[i].chapterImg[2 - i], items[i].btn.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(items[0].starsTF, t => t.gameObject.activeSelf));
        items[2].btn.onClick.Invoke();
        Assert.False(PanelLevelGoal.bePanelActive());
        items[1].btn.onClick.Invoke();
        Assert.True(PanelLevelGoal.bePanelActive());
        Assert.Equal(1, PlayerPrefs.GetInt("selectChapterI"));
    }

    [Fact]
    public void Taps_turn_the_tanks_and_each_screens_start_opens_the_next_up_to_the_goal_whose_start_loads_the_chapter_with_tank_plane_and_HUD()
    {
        Boot();
        Click(PanelMainMenu.self.transform.Find("BtnStart"));
        var tanks = PanelSelectTank.self.GetComponent<BtnControlSelectTank>();
        Click(tanks.btnRight);
        Assert.Equal(1, Data.self.curPlayerI);
        Click(tanks.btnLeft);
        Assert.Equal(0, Data.self.curPlayerI);
        Click(tanks.btnStart);
        Assert.True(PanelSelectPlane.bePanelActive());
        Click(PanelSelectPlane.self.GetComponent<BtnControlSelectPlane>().btnStart);
        Assert.True(PanelSelectChapter.bePanelActive());
        Frames(1); // a tap on the chapter map's start, as Click's but with a long frame after it
        ExecuteEvents.PointerClick(PanelSelectChapter.self.GetComponent<BtnControlSelectChapter>().btnStart.gameObject);
        Assert.True(PanelLevelGoal.bePanelActive());
        Engine.Step();
        Engine.Step(1f); // a long frame takes the goal's reveal clip past its end at once
        Frames(15); // the reveal's last steps, its start scaling in
        Click(PanelLevelGoal.self.GetComponent<BtnControlLevelGoal>().btnStart);
        Frames(70);
        Assert.Equal("Chapter1", SceneManager.GetActiveScene().name);
        Assert.False(PanelLevelGoal.bePanelActive() || PanelSelectChapter.bePanelActive() || UiMgr.self.panelLoading.gameObject.activeSelf);
        Assert.True(GamePanel.bePanelActive());
        Assert.Equal(new Vector3(0, 0, 5), Player.self.transform.position);
        Assert.Equal(120, Player.self.curHp);
        Assert.Equal(90, FollowC.self.curHp);
        Enter();
    }

    [Fact]
    public void Broken_tank_must_be_repaired_for_the_0_percent_price_before_the_level_starts()
    {
        Goal();
        Data.self._savePlayers[0].Hp = 0;
        LItemManager.Instance.AddItem(Coin, 10);
        PanelLevelGoal.self.BtnStart(true, true);
        Assert.True(PanelGameRepair.self.gameObject.activeSelf);
        PanelGameRepair.self.BtnRepair(); // 10 coins of 30: nothing repaired, the coin offer opens
        Assert.Equal(10, Count(Coin));
        Assert.Equal(0, (int)Data.self._savePlayers[0].Hp);
        Assert.True(PanelRMBTips.bePanelActive());
        LItemManager.Instance.AddItem(Coin, 20);
        PanelGameRepair.self.BtnRepair();
        Assert.Equal(0, Count(Coin));
        Assert.Equal(120, (int)Data.self._savePlayers[0].Hp);
        Frames(70);
        Assert.Equal("Chapter1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Repair_charges_the_HP_bracket_price_in_coins_and_restores_full_HP()
    {
        Boot();
        Data.self._savePlayers[0].Hp = 72; // 60 %: the 50 % bracket, 20 coins
        LItemManager.Instance.AddItem(Coin, 25);
        PanelRepairTips.OpenPanel(RoleType.T_Tank, 0);
        PanelRepairTips.self.BtnRepair();
        Assert.Equal(5, Count(Coin));
        Assert.Equal(120, (int)Data.self._savePlayers[0].Hp);
        Assert.False(PanelRepairTips.self.gameObject.activeSelf);
    }

    [Fact]
    public void HUD_skills_fire_their_bullets_and_run_their_cooldown_and_pause_stops_time()
    {
        Play(6);
        var hud = GamePanel.self;
        var skill = Player.self.MySkill[0].SkillTF.gameObject;
        hud.SetReleaseSkills(0);
        Frames(1);
        Assert.True(skill.activeSelf);
        Assert.InRange(hud.playerSkillIsInCD[0], 2.9f, 3f);
        // Its three bullets in 0.4 s; the plane's skill brings out its own three.
        Assert.Equal("", Errors(() => { hud.SetFollowCReleaseSkills(0); Frames(15); }));
        var bullets = UnityEngine.Object.FindObjectsOfType<Bullet0>();
        Assert.Equal((3, 3), (bullets.Count(b => b.selfType == Bullet.SelfType.Player), bullets.Count(b => b.selfType == Bullet.SelfType.FollowC)));
        Frames(15);
        Assert.False(skill.activeSelf); // hidden after a second
        hud.SetReleaseSkills(0); // cooling down: refused
        Frames(1);
        Assert.False(skill.activeSelf);
        Frames(60);
        Assert.Equal(0f, hud.playerSkillIsInCD[0]);
        hud.stopGame();
        Assert.True(hud.stopPanel.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        hud.continueGame();
        Assert.Equal(1f, Time.timeScale);
    }

    // The plane's animator controller as Unity runs it (none runs here), frame by frame until `until` holds: it plays the
    // state the code sets and runs that state's behaviour (with the controller's speeds), entering it on a change; each
    // test's plane has its own behaviours, as each animator has.
    readonly Dictionary<FollowC.StateEnum, StateMachineBehaviour> planeStates = new()
    {
        [FollowC.StateEnum.Stand] = new StandFollowC(), [FollowC.StateEnum.SpecialStand] = new SpecialStandFollowC(),
        [FollowC.StateEnum.Follow] = new FollowFollowC(), [FollowC.StateEnum.Rotate] = new RotateFollowC { rotateSpeed = 10 },
        [FollowC.StateEnum.MoveToAttack] = new MoveToAttackFollowC { toAttackSpeed = 10 },
        [FollowC.StateEnum.AttackStay] = new AttackStayFollowC(), [FollowC.StateEnum.Attack] = new AttackFollowC(),
    };

    void Fly(Func<bool> until)
    {
        var a = FollowC.self.myAnimator;
        for (int i = 0; i < 90 && !until(); i++)
        {
            Frames(1);
            string state = FollowC.self.curStateType.ToString();
            var behaviour = planeStates[FollowC.self.curStateType];
            if (!a.GetCurrentAnimatorStateInfo(0).IsName(state))
            {
                a.Play(state, -1, 0);
                behaviour.OnStateEnter(a, a.GetCurrentAnimatorStateInfo(0), 0);
            }
            behaviour.OnStateUpdate(a, a.GetCurrentAnimatorStateInfo(0), 0);
        }
        Assert.True(until());
    }

    [Fact]
    public void Plane_attacks_the_rooms_enemy_in_volleys_from_its_wings_that_fly_to_it_and_take_its_damage_then_again()
    {
        var enemy = FirstRoom();
        var plane = FollowC.self;
        var attack = plane.normalAttack.gameObject;
        GamePanel.self.AttackBtnDown(); // the attack lesson's tap, let go at once: the lesson ends
        GamePanel.self.AttackBtnUp();
        Frames(15); // the room's camera settles and hands back the controls
        Drive(true, 5); // on, till the enemy is in the plane's sight
        Assert.Equal("", Errors(() =>
        {
            Fly(() => attack.activeSelf); // it closes in and attacks
            Assert.Equal(FollowC.StateEnum.Attack, plane.curStateType);
            Fly(() => UnityEngine.Object.FindObjectsOfType<FollowCBullet>().Length > 0);
            // A bullet from each wing, toward the target.
            var bullets = UnityEngine.Object.FindObjectsOfType<FollowCBullet>();
            Assert.Equal(plane.shootpoint.Select(p => p.transform.position).OrderBy(p => p.x), bullets.Select(b => b.transform.position).OrderBy(p => p.x));
            Assert.All(bullets, b => Assert.InRange(Vector3.Angle(b.transform.forward, plane.shootTargetPos - plane.transform.position), 0, 1));
            Fly(() => enemy.curHp < enemy.maxHp);
            Assert.Equal(12, enemy.maxHp - enemy.curHp); // both hit: the plane's 5 +1 a level, each
            Fly(() => !attack.activeSelf); // its third volley fired, it hides; the Attack clip plays on
            Assert.Equal(FollowC.StateEnum.Attack, plane.curStateType);
            Fly(() => plane.curStateType == FollowC.StateEnum.AttackStay);
            Assert.Equal(36, enemy.maxHp - enemy.curHp);
            Fly(() => attack.activeSelf); // a second on, the next Attack
            Fly(() => enemy.maxHp - enemy.curHp > 36);
            Assert.Equal(48, enemy.maxHp - enemy.curHp);
        }));
    }

    [Fact]
    public void Shell_hits_fill_the_tanks_anger_then_its_special_attack_fires_bullets_that_take_HP()
    {
        Play(15); // a last room, whose enemy (HP 260) outlasts the hits that fill the anger
        var enemy = Spawned();
        var tank = Player.self;
        var special = tank.MySpecialAttack.SpecialAttackTF.gameObject;
        Assert.Equal("", Errors(() =>
        {
            GamePanel.self.AttackBtnDown();
            for (int i = 0; i < 150 && tank.curAngry < 100; i++)
            {
                Frames(1);
                if (tank.curStateType == Player.StateEnum.Attack) tank.myAnimator.Play("Attack"); // the animator follows
            }
            // +10 a hit: ten shells of the tank's 12 (10 +2 a level), rolled x1 to x1.5.
            Assert.Equal(Player.StateEnum.Attack, tank.curStateType);
            Assert.InRange(enemy.maxHp - enemy.curHp, 120, 170);
            Frames(1);
            Assert.Equal((Player.StateEnum.SpecialAttack, 0), (tank.curStateType, tank.curAngry));
            tank.myAnimator.Play("SpecialAttack", -1, 0);
            Frames(10);
            Assert.True(special.activeSelf); // at 0.3 of its clip
            Frames(21);
            Assert.False(special.activeSelf); // past the clip's end
            Assert.NotEqual(Player.StateEnum.SpecialAttack, tank.curStateType);
        }));
        var shots = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Bullet0>(), b => b.selfType == Bullet.SelfType.Player);
        Assert.Equal(3, shots.Length);
        int hp = enemy.curHp;
        Hit(shots[0], enemy);
        Assert.InRange(hp - enemy.curHp, 10, 14);
    }

    // The second chapter's trial tank, landed, turned robot by itself; then its skill 1, through its SkillPre clip.
    static Player TrialRobotSkill()
    {
        Play(1);
        PanelTryUseRole.self.BtnTry();
        Hit(Find<CreatNewPlayer>(), GameObject.Find("Ground").transform); // it lands
        Frames(2);
        var car = Player.self;
        for (int i = 0; i < 40 && car.curStateType != Player.StateEnum.Transform; i++) Frames(1); // 0.8 s on, by itself
        car.myAnimator.Play("Transform", -1, 0);
        Frames(31); // its clip played through
        var robot = Player.self;
        Assert.True(robot.BeTransformRobot && robot.gameObject.activeSelf && !car.gameObject.activeSelf);
        GamePanel.self.SetReleaseSkills(0);
        Assert.Equal(Player.StateEnum.SkillPre, robot.curStateType);
        Clip(robot, "SkillPre", new Ani_Robot6_SkillPre()); // its end starts the skill
        return robot;
    }

    [Fact]
    public void Trial_transforming_tank_turns_robot_whose_skill_fires_from_the_robots_slot()
    {
        Assert.Equal("", Errors(() =>
        {
            var robot = TrialRobotSkill();
            Frames(20);
            Assert.Equal((false, true), (robot.MySkill[0].SkillTF.gameObject.activeSelf, robot.MySkill[1].SkillTF.gameObject.activeSelf));
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Bullet0>().Count(b => b.selfType == Bullet.SelfType.Player));
        }));
    }

    [Fact]
    public void Skill_holds_the_tank_in_Skill_out_of_control_while_its_object_shows_then_goes_through_SkillEnd_to_Move()
    {
        Assert.Equal("", Errors(() =>
        {
            var robot = TrialRobotSkill();
            var skill = robot.MySkill[1].SkillTF.gameObject;
            robot.myAnimator.Play("Skill");
            Frames(27); // 0.9 s of the second it is shown
            Assert.True(skill.activeSelf);
            Assert.Equal((Player.StateEnum.Skill, true), (robot.curStateType, robot.IsDisControl));
            Frames(4); // it hides at the second's end, and the tank ends its skill
            Assert.False(skill.activeSelf);
            Assert.Equal((Player.StateEnum.SkillEnd, false), (robot.curStateType, robot.IsDisControl));
            robot.myAnimator.Play("SkillEnd");
            Frames(31);
            Assert.Equal(Player.StateEnum.Move, robot.curStateType);
        }));
    }

    [Fact]
    public void Head_portrait_fills_to_the_tanks_HP_and_anger_fractions()
    {
        FirstRoom();
        var tank = Player.self;
        var head = GamePanel.self.GetComponentInChildren<HeadIma>();
        Hurt(tank, 12);
        Frames(1);
        Assert.Equal(0.9f, head.curHpIma.fillAmount, 3); // 108 of 120
        GamePanel.self.AttackBtnDown();
        for (int i = 0; i < 90 && tank.curAngry < 20; i++)
        {
            Frames(1);
            if (tank.curStateType == Player.StateEnum.Attack) tank.myAnimator.Play("Attack"); // the animator follows
        }
        GamePanel.self.AttackBtnUp();
        Frames(31); // the shells in flight land or die
        Assert.True(tank.curAngry >= 20);
        Assert.Equal(tank.curAngry / 100f, head.curAngleIma.fillAmount); // +10 a shell's hit, of 100
    }

    // Enters the scene's room; returns what its first wave spawned.
    static Biont Spawned()
    {
        var room = Find<EnemyCreat>();
        Hit(room, Player.self);
        Frames(3);
        return Assert.Single(room.biontCreated);
    }

    [Fact]
    public void Player_bullet_rolls_its_damage_and_the_enemy_loses_it_with_a_matching_number()
    {
        Play(6);
        var enemy = Assert.IsType<Enemy>(Spawned());
        enemy.myShowHpBar.ShowTime = -1; // the inspector's setting for a bar that never hides
        // The tank's bullet: 10 attack, rolled at x1 to x1.5 (tank 0): 10-14, a crit above 10.
        var bullet = UnityEngine.Object.Instantiate(Player.self.MySkill[0].SkillTF.GetComponent<SpawnBullet>().SpawnObjs[0]).GetComponent<Bullet0>();
        Frames(1);
        Hit(bullet, enemy);
        int dealt = enemy.maxHp - enemy.curHp;
        Assert.InRange(dealt, 10, 14);
        Assert.Equal(dealt > 10 ? "CritNum" : "HurtNum", Assert.Single(UnityEngine.Object.FindObjectsOfType<UINumber>()).transform.parent.name);
        // The plane's bullet rolls with the plane's row: 5 attack at x2 to x2.5.
        int hp = enemy.curHp;
        bullet = UnityEngine.Object.Instantiate(FollowC.self.skillEffect.GetComponent<SpawnBullet>().SpawnObjs[0]).GetComponent<Bullet0>();
        Frames(1);
        Hit(bullet, enemy);
        Assert.InRange(hp - enemy.curHp, 10, 12);
        Frames(1);
        Assert.True(enemy.myShowHpBar.bh.Hp.gameObject.activeSelf);
    }

    [Fact]
    public void Before_the_first_clear_the_tank_takes_no_damage_below_80_percent()
    {
        Play(6);
        var tank = Player.self;
        tank.SetReceiveAttack(30, Vector3.zero, false);
        Assert.Equal(90, tank.curHp);
        tank.SetReceiveAttack(30, Vector3.zero, false);
        Assert.Equal(90, tank.curHp);
        GameDataSave.AddPassChapterI(1, false);
        tank.SetReceiveAttack(30, Vector3.zero, false);
        Assert.Equal(60, tank.curHp);
    }

    [Fact]
    public void Second_chapter_offers_the_trial_tank_which_lands_in_the_players_place_takes_no_damage_and_leaves_with_the_level()
    {
        Play(1);
        Assert.True(PanelTryUseRole.bePanelActive());
        PanelTryUseRole.self.BtnTry();
        Hit(Find<CreatNewPlayer>(), GameObject.Find("Ground").transform); // it lands
        Frames(2);
        var trial = Player.self;
        Assert.Equal((4, 0, true), (Data.self.curPlayerI, Data.self.tryLastPlayerI, trial.IsShiYong));
        Hurt(trial, 50);
        Assert.Equal(trial.maxHp, trial.curHp);
        GamePanel.self.GoBackCapter(); // the level is left
        Frames(70);
        Assert.Equal((0, -1), (Data.self.curPlayerI, Data.self.tryLastPlayerI));
    }

    // Chapter i's boss room (a boss chapter's last): entered, the boss after its 2.5 s warning.
    static T Boss<T>(int chapter) where T : Biont
    {
        Chapter(chapter);
        var room = Find<EnemyCreat>();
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

    // What the animator controller does while an enemy's `state` is current (played and entered; null: it stays current):
    // updates its behaviour each frame until the code sets another state, and exits it then; or stops after `frames`.
    static void Run(Enemy e, string state, StateMachineBehaviour behaviour, int frames = 300)
    {
        var a = e.myAnimator;
        var from = e.curStateType;
        if (state != null)
        {
            a.Play(state, -1, 0);
            behaviour.OnStateEnter(a, a.GetCurrentAnimatorStateInfo(0), 0);
        }
        for (int i = 0; i < frames && e.curStateType == from; i++)
        {
            Frames(1);
            behaviour.OnStateUpdate(a, a.GetCurrentAnimatorStateInfo(0), 0);
        }
        if (e.curStateType != from) behaviour.OnStateExit(a, a.GetCurrentAnimatorStateInfo(0), 0);
    }

    static void Hurt(Biont b, int damage) => b.SetReceiveAttack(damage, Vector3.zero, false);

    [Fact]
    public void BossFly_taunts_invincible_takes_off_below_half_its_HP_and_in_the_fly_mode_flies_its_path_hits_the_plane_and_falls_to_its_shots_which_wins()
    {
        var boss = Boss<BossFly>(10);
        var plane = FollowC.self;
        Assert.Equal("", Errors(() =>
        {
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
            Assert.Equal((70, ObjectBase.StateEnum.Idle), (boss.curHp, boss.curStateType));
            Hurt(boss, 30); // below half: it taunts again, then sprays gas and takes off
            var taunt = new ProvocationBossFly();
            Clip(boss, "Provocation", taunt);
            taunt.OnStateUpdate(boss.myAnimator, boss.myAnimator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.Equal(ObjectBase.StateEnum.LandGas, boss.curStateType);
            boss.myAnimator.Play("LandGas", -1, 1); // its clips played through
            Frames(1);
            boss.myAnimator.Play("LandSky", -1, 1);
            Frames(1);
            Assert.Equal((ObjectBase.StateEnum.SkyIdle, FollowC.StateEnum.FlyShoot_Fly), (boss.curStateType, plane.curStateType));
            Clip(plane, "FlyShoot_Fly", new FlyShoot_FlyFollowC());
            Frames(31); // the cloud's clip that carries it up
            Clip(boss, "SkyIdle", new SkyIdleBossFly());
            var gas = new SkyGasBossFly();
            foreach (var clip in new[] { "SkyGas_01", "SkyGas_02", "SkyGas_03" }) Clip(boss, clip, gas);
            boss.myAnimator.Play("Escape", -1, 1);
            Frames(3);
            Assert.Equal((false, false), (boss.gameObject.activeSelf, Data.self.isGameWin)); // escaped, not beaten
            Assert.True(PanelTeach.bePanelActive());
            PanelTeach.self.SetDrag(null); // the fly lesson's drag
            Clip(plane, "FlyShoot_Ready", new FlyShoot_ReadyFollowC());
            Assert.Equal(FlyModelState.Fly_Run, FlyShootModel.self.curFlyModelState);
            // Back in the sky, it flies its path to its attack.
            Frames(40);
            Assert.True(boss.gameObject.activeSelf && boss.BeFlyInSky);
            float z = boss.transform.position.z;
            for (int i = 0; i < 60 && boss.curStateType != ObjectBase.StateEnum.Attack; i++) Frames(1);
            Assert.True(boss.transform.position.z < z);
            new AttackBossFly().OnStateEnter(boss.myAnimator, boss.myAnimator.GetCurrentAnimatorStateInfo(0), 0);
            Bullet0 garbage = null;
            for (int i = 0; i < 30 && garbage == null; i++, Frames(1))
                garbage = Array.Find(UnityEngine.Object.FindObjectsOfType<Bullet0>(), b => b.selfType == Bullet.SelfType.Enemy);
            for (int i = 0; i < 30 && garbage.transform.position.z > plane.transform.position.z; i++) Frames(1);
            int hp = plane.curHp;
            Hit(garbage, plane);
            Assert.Equal(10, hp - plane.curHp);
            // The plane's shots bring it down.
            for (int i = 0; i < 150 && !boss.isDead; i++)
            {
                Frames(1);
                foreach (var shot in UnityEngine.Object.FindObjectsOfType<FlyShootBullet>())
                    if (!boss.isDead && shot.transform.position.z >= boss.transform.position.z) Hit(shot, boss);
            }
            Assert.Equal(ObjectBase.StateEnum.Dead, boss.curStateType);
            boss.myAnimator.Play("Dead", -1, 1);
            Frames(3);
            Assert.False(boss.gameObject.activeSelf);
            Assert.Equal(0f, Data.self.curAttackBossNum);
            Assert.True(Data.self.isGameWin);
        }));
    }

    [Fact]
    public void Boss0_0_walks_in_invincible_then_dies_to_damage_and_its_death_wins()
    {
        var boss = Boss<Boss0_0>(4);
        Assert.Equal(1f, Data.self.curAttackBossNum);
        Hurt(boss, 30);
        Assert.Equal(100, boss.curHp);
        Clip(boss, "Enter", new EnterBoss0_0());
        Run(boss, "Walk", new WalkBoss0_0());
        Assert.False(Player.self.IsDisControl);
        Hurt(boss, 30);
        Assert.Equal(70, boss.curHp);
        Hurt(boss, 9999);
        Frames(3);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(0f, Data.self.curAttackBossNum);
        Assert.True(Data.self.isGameWin);
    }

    [Fact]
    public void Room_enemy_walks_to_the_tank_hits_it_each_newAttackCD_and_a_hard_hit_passes_through_Hurt()
    {
        var enemy = Assert.IsType<Enemy>(FirstRoom());
        var tank = Player.self;
        float z = enemy.transform.position.z;
        Run(enemy, "Idle", new IdlePigNormal()); // out of reach: it walks
        Run(enemy, "Walk", new WalkPigNormal());
        Assert.True(enemy.transform.position.z < z);
        Assert.InRange(enemy.transform.position.z - Z - tank.myTFWidth, 1.8f, 2); // stopped within its reach of 2
        Run(enemy, "Idle", new IdlePigNormal()); // in reach: it attacks
        var attack = new AttackPigNormal();
        Run(enemy, "Attack", attack, 28);
        Assert.Equal(120, tank.curHp);
        Run(enemy, null, attack, 3);
        Assert.Equal(108, tank.curHp); // 10 + 2 x chapter level 1, each second
        Run(enemy, null, attack, 30);
        Assert.Equal(96, tank.curHp);
        Assert.Equal("", Errors(() =>
        {
            enemy.SetReceiveAttack(20, new Vector3(0, 0, 10), false, HurtType.HardHurt, 5); // the plane's missile's hard hit
            Run(enemy, "Hurt", new HurtPigNormal());
        }));
        Assert.Equal((Enemy.StateEnum.Idle, 90), (enemy.curStateType, enemy.curHp));
    }

    [Fact]
    public void Boss0_0_walks_in_and_attacks_its_volley_hurts_the_tank_and_it_attacks_again_after_its_cooldown()
    {
        var boss = Boss<Boss0_0>(4);
        var tank = Player.self;
        float z = boss.transform.position.z;
        Run(boss, "Enter", new EnterBoss0_0());
        Run(boss, "Walk", new WalkBoss0_0());
        Assert.True(boss.transform.position.z < z);
        Run(boss, "Idle", new IdleBoss0_0()); // no cooldown yet: it attacks
        var attack = new AttackBoss0_0();
        Run(boss, "Attack" + boss.myAnimator.GetInteger("AttackI"), attack, 16); // past half its clip: the volley's first
        var bullet = Assert.Single(UnityEngine.Object.FindObjectsOfType<Bullet0>(), b => b.selfType == Bullet.SelfType.Enemy);
        for (int i = 0; i < 30 && bullet.transform.position.z > Z + tank.myTFWidth; i++) Run(boss, null, attack, 1);
        Hit(bullet, tank);
        Assert.Equal(100, tank.curHp); // 10 + 2 x chapter level 5
        Run(boss, null, attack);
        Assert.Equal(Enemy.StateEnum.Idle, boss.curStateType);
        float t = Time.time;
        Run(boss, "Idle", new IdleBoss0_0());
        Assert.Equal(Enemy.StateEnum.Attack, boss.curStateType);
        Assert.InRange(Time.time - t, 2.9f, 3.1f);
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
        Play(6);
        Hit(Find<WinPoint>(), Player.self);
        Assert.True(Data.self.isGameWin && Player.self.IsDisControl);
        Assert.Equal("1.抵达终点", Settled().targetTexts[0].text);
    }

    [Fact]
    public void Smashing_the_chapters_cage_frees_its_squirrel_as_a_partner_and_wins()
    {
        Play(8);
        var cage = Assert.IsType<Cage>(Spawned());
        Engine.Step(1f); // its "Up" clip: invincible until it ends
        Frames(1);
        Hurt(cage, 9999);
        Assert.False(Data.self.isGameWin);
        Engine.Step(1f); // its "Dead" clip
        Frames(1);
        Assert.True(Data.self.isGameWin);
        Assert.Equal("1.拯救1只小动物", Settled().targetTexts[0].text);
        Engine.Steps(6, 1f); // the panel's buttons show
        Click(PanelGameSuccess.self.GetComponent<BtnControlGameSuccess>().btnNext); // back at tank selection, its partners show the rescued one
        Frames(70);
        PanelSelectTank.self.ShowPartnerPanel();
        Assert.True(PartnerPort.self.partnerObjList[0].activeInHierarchy);
    }

    [Fact]
    public void Last_room_closes_its_doors_spawns_its_wave_with_chapter_scaled_HP_and_its_clear_wins()
    {
        Play(9);
        var room = Find<EnemyCreat>();
        var enemy = Assert.IsType<Enemy>(Spawned());
        Assert.Equal(200, enemy.maxHp); // 100 + 10 x chapter level 10
        Assert.True(room.DoorTFs[0].gameObject.activeSelf && room.DoorTFs[1].gameObject.activeSelf);
        Hurt(enemy, 9999);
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
        Play(7);
        GameDataSave.AddPassChapterI(1, false);
        LItemManager.Instance.AddItem(Coin, 30);
        Engine.Steps(25, 1f);
        Assert.False(Data.self.isGameWin);
        FollowC.self.isDead = true;
        Engine.Steps(6, 1f);
        Frames(2);
        Assert.False(Data.self.isGameWin);
        Assert.True(PanelGameRelive.bePanelActive());
        PanelGameRelive.self.BtnRelive();
        Assert.Equal(0, Count(Coin));
        Frames(2);
        Assert.True(Data.self.isGameWin);
    }

    // Drives the fly chapter's tank to its take-off trigger; the plane goes up and flies.
    static void TakeOff()
    {
        var plane = FollowC.self;
        Drive(true, 20);
        Hit(Find<StartFly>(), Player.self); // reached at 10
        Engine.Step(2f); // the plane's line, then the fly mode
        Frames(1);
        Assert.Equal(FollowC.StateEnum.ToSky, plane.curStateType);
        Clip(plane, "ToSky", new ToSkyFollowC());
        Clip(plane, "FlyShoot_Fly", new FlyShoot_FlyFollowC());
        Clip(plane, "FlyShoot_Ready", new FlyShoot_ReadyFollowC());
        Assert.Equal((FlyModelState.Fly_Run, FollowC.StateEnum.FlyShoot_Attack), (FlyShootModel.self.curFlyModelState, plane.curStateType));
    }

    [Fact]
    public void Three_quick_kills_show_the_combo_popup_which_hides_when_its_clip_ends()
    {
        Play(5);
        var popup = GamePanel.self.gameDoubleHit;
        Assert.Equal("", Errors(() =>
        {
            TakeOff();
            // The wave's enemies come in 3 s apart and leave the view 8 s on; the pool's making of a copy and an enemy's
            // leaving count toward a combo as a kill does. 11.8 s on, three are in and no combo is counting.
            Engine.Steps(118, 0.1f);
            var enemies = Data.self.curSkyEnemyBionts.ToArray();
            Assert.Equal(3, enemies.Length);
            foreach (var enemy in enemies)
            {
                Assert.False(popup.gameObject.activeSelf);
                Hurt(enemy, 9999);
                var a = enemy.myAnimator;
                a.Play("Dead", -1, 1); // its clip played through, at once
                var dead = new DeadSpecialEnemy();
                dead.OnStateEnter(a, a.GetCurrentAnimatorStateInfo(0), 0);
                dead.OnStateUpdate(a, a.GetCurrentAnimatorStateInfo(0), 0);
            }
            Assert.True(popup.gameObject.activeSelf);
            Assert.Same(popup.aniImgs[0], popup.aniImg.sprite);
            popup.myAnimator.Play("Hit1", -1, 0); // its clip, from the start
            Engine.Step(0.5f);
            Assert.True(popup.gameObject.activeSelf);
            Engine.Step(0.6f); // past its clip's end
            Assert.False(popup.gameObject.activeSelf);
        }));
    }

    [Fact]
    public void Fly_chapter_takes_the_plane_up_at_its_trigger_where_the_pointer_steers_it_its_shots_and_skill_fire_and_the_distance_wins()
    {
        Chapter(5, 1); // the second plane: the first has no fly skill
        var plane = FollowC.self;
        Assert.Equal("", Errors(() =>
        {
            TakeOff();
            Frames(45); // its wave comes in from the right
            var enemy = Assert.IsType<SpecialEnemy>(Assert.Single(Data.self.curSkyEnemyBionts));
            float z = enemy.transform.position.z;
            Frames(1);
            Assert.True(enemy.transform.position.z < z);
            // A finger held and moved right takes the plane right.
            var at = new Vector2(480, 270);
            z = plane.transform.position.z;
            Input.PressPointer(at);
            Frames(3);
            Input.MovePointer(at + new Vector2(96, 0));
            Frames(15);
            Input.ReleasePointer();
            Assert.InRange(plane.transform.position.z - z, 3, 5);
            // Its shot reaches the enemy.
            var shot = UnityEngine.Object.FindObjectsOfType<FlyShootBullet>().OrderBy(b => b.transform.position.z).First();
            for (int i = 0; i < 30 && shot.transform.position.z < enemy.transform.position.z; i++) Frames(1);
            Hit(shot, enemy);
            Assert.Equal(11, enemy.maxHp - enemy.curHp); // the plane's damage: 10, +1 at level 1
            // The fly skill's plane comes in and fires.
            Assert.True(GamePanel.self.playerSkillBtn[2].gameObject.activeSelf);
            GamePanel.self.SetFlySkill();
            Frames(1);
            Assert.True(Find<FlySkillObj>());
            Frames(40);
            Assert.True(Find<FlySkillBullet>());
            // The distance (5 a second) wins at 100, not before.
            for (int i = 0; i < 100 && !Data.self.isGameWin; i++) Engine.Step(0.5f);
            Assert.InRange(FlyShootModel.self.showDis, 100, 103);
        }));
    }

    [Fact]
    public void Pause_then_its_back_then_the_tips_OK_leave_the_chapter_for_Clear_and_tank_selection()
    {
        Play(6);
        var hud = GamePanel.self;
        Click(hud.pauseObj.transform);
        Assert.Equal(0f, Time.timeScale);
        Click(hud.stopPanel.Find("BtnBack"));
        Click(hud.backMainMenuTip.GetComponent<BackMainMenuTip>().btnOK);
        Frames(70);
        Assert.Equal("Clear", SceneManager.GetActiveScene().name);
        Assert.True(PanelSelectTank.bePanelActive());
        Assert.False(GamePanel.bePanelActive() || hud.stopPanel.gameObject.activeSelf || hud.backMainMenuTip.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Dead_tank_revives_for_the_last_repair_price_in_coins()
    {
        Play(6);
        GameDataSave.AddPassChapterI(1, false); // past the first clear's damage cap
        LItemManager.Instance.AddItem(Coin, 40);
        Hurt(Player.self, 1000);
        Frames(5);
        Assert.True(PanelGameRelive.bePanelActive());
        Assert.Equal(0f, Time.timeScale);
        PanelGameRelive.self.BtnRelive();
        Assert.Equal(10, Count(Coin));
        Assert.False(Player.self.isDead);
        Assert.Equal(120, Player.self.curHp);
        Assert.False(PanelGameRelive.bePanelActive());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void First_death_in_the_third_chapter_under_its_death_tutorial_revives_free()
    {
        Play(2);
        GameDataSave.AddPassChapterI(1, false);
        Hurt(Player.self, 1000);
        Frames(5);
        Assert.True(PanelGameRelive.bePanelActive() && PanelTeach.bePanelActive());
        PanelGameRelive.self.BtnRelive(); // no coins
        Assert.False(PanelRMBTips.bePanelActive());
        Assert.Equal(120, Player.self.curHp);
        Assert.False(PanelGameRelive.bePanelActive());
    }

    [Fact]
    public void Giving_up_opens_the_fail_panel_whose_retry_returns_to_tank_select_without_reward()
    {
        Play(6);
        GameDataSave.AddPassChapterI(1, false);
        Hurt(Player.self, 1000);
        Frames(5);
        PanelGameRelive.self.BtnBack();
        Assert.True(PanelGameFail.bePanelActive());
        Click(PanelGameFail.self.GetComponent<BtnControlGameFail>().btnNext);
        Frames(70);
        Assert.Equal("Clear", SceneManager.GetActiveScene().name);
        Assert.True(PanelSelectTank.bePanelActive());
        Assert.False(PanelGameFail.bePanelActive());
        Assert.Equal(0, GameDataSave.GetPassChapterI());
        Assert.Equal(0, Count(Coin));
    }

    [Fact]
    public void First_win_at_the_first_chapters_end_pays_its_coins_and_diamonds_unlocks_the_next_chapter_and_saves_stars_and_the_next_goal_starts_it()
    {
        FirstChapter();
        Engine.Steps(45, 1f); // 45 s of play: within 60 s, not 30 s
        Hit(Find<WinPoint>(), Player.self);
        Frames(40);
        Assert.True(PanelGameSuccess.bePanelActive());
        Assert.Equal(100, Count(Coin));
        Assert.Equal(3, Count(Diamond));
        Assert.Equal(0, GameDataSave.GetPassChapterI());
        Assert.Equal(2, Data.self.chapterStars[0]);
        // Back at tank selection, the taps to the goal panel, opened the second time: its start shows and loads chapter 2.
        Engine.Steps(11, 1f); // the panel's buttons show
        var next = PanelGameSuccess.self.GetComponent<BtnControlGameSuccess>().btnNext;
        Assert.Equal(1, Loads(() => { Click(next); Click(next); Frames(70); })); // a double tap: one return
        Click(PanelSelectTank.self.GetComponent<BtnControlSelectTank>().btnStart);
        Click(PanelSelectPlane.self.GetComponent<BtnControlSelectPlane>().btnStart);
        Click(PanelSelectChapter.self.GetComponent<BtnControlSelectChapter>().btnStart);
        Click(PanelLevelGoal.self.GetComponent<BtnControlLevelGoal>().btnStart);
        Frames(70);
        Assert.Equal("Chapter2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Replay_win_keeps_progress_and_the_best_stars()
    {
        Play(0);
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
