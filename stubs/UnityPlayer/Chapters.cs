// The levels' part of the scenes and inspector (see Scenes.cs): the chapter table, the level prefabs, the level panels'
// slots, and each chapter scene and "EndLessMode", filled when it loads.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The goal of chapter i: the six kinds the code wins on, in turn; chapter 0 goes to its win point.</summary>
    static readonly ChapterTargetType[] goals = { ChapterTargetType.Reach_End, ChapterTargetType.Limit_Time, ChapterTargetType.SmashCage,
        ChapterTargetType.Resuce_Animal_Mode, ChapterTargetType.Resuce_Boss, ChapterTargetType.FlyDistance };

    static GameObject[] tanks;
    static Bullet0 tankBullet;
    static FlyBullet0 tankShell;
    static FollowC[] planes;
    static GameObject enemy, cage, bossFly, boss0, biontHp, hurtNum, critNum, cloud, dialogue, newPlayer, skyEnemy;
    static Transform skyPath, bossPath;

    /// <summary>
    /// The level prefabs: the bullets (the tank's 10 attack, the plane's 5; 30 a second for a second, hitting until spent),
    /// five tanks (running 8, walking 4 while attacking; the attack fires a shell each 0.2 s, the first of two skill slots
    /// (both of the fifth, which transforms) and the special attack three bullets 0.2 s apart), five planes (the attack
    /// fires volleys at the plane's target, the skill effect three bullets, the missile homes on the target; in the sky
    /// they follow the pointer, shoot and bring in a skill plane), an enemy (HP 100 +10 a chapter level; it walks up and
    /// hits), the cage with its squirrel (partner 2001), the two bosses (HP 100; Boss0_0's attack, BossFly's take-off,
    /// path and sky attacks), the sky enemy and the paths it and BossFly fly (the fighters' animators on their "Model"
    /// child), the HP bar, the damage numbers, the fly-mode cloud, the start dialogue (one line of 1 s a goal), the trial
    /// tank's effect; the weather and the "TestFor/" managers.
    /// </summary>
    static void LevelPrefabs()
    {
        tankBullet = Shot(Bullet.SelfType.Player, 10);
        var planeBullet = Shot(Bullet.SelfType.FollowC, 5);
        // The tank's attack shell (the tank's attack, rolled) and the plane's attack bullet (the plane's damage) fly 30 a
        // second and hit their shooter's target when they reach it; the shell lives a second.
        tankShell = Asset("PlayerShell", typeof(FlyBullet0)).GetComponent<FlyBullet0>();
        tankShell.selfType = FlyBullet.SelfType.Player;
        tankShell.moveSpeed = 30;
        tankShell.isAutoDestroy = true;
        tankShell.autoDestroyDelayTime = 1;
        var planeShot = Asset("PlaneShot", typeof(FollowCBullet)).GetComponent<FollowCBullet>();
        planeShot.attackspeed = 30;
        var missile = Asset("PlaneMissile", typeof(BoxCollider), typeof(FollowCSkillBullet)).GetComponent<FollowCSkillBullet>();
        missile.hurtval = 20;
        missile.attacksadd = 5;
        missile.movedownspeed = 5;
        missile.skilldowndis = 1;
        missile.a = 0.3f;
        // Fly mode: the plane's shot flies 30 a second along +z for 1.5 s with the plane's damage; its skill plane's
        // bullets 30 a second, 10 each; their hit effect.
        var flyHit = Asset("FlyHit");
        var flyShot = Asset("FlyShootBullet", typeof(BoxCollider), typeof(FlyShootBullet), typeof(DealyHide));
        flyShot.GetComponent<FlyShootBullet>().isSelfDamege = true;
        flyShot.GetComponent<FlyShootBullet>().movePath.moveSpeed = 30;
        flyShot.GetComponent<DealyHide>().delayHideTm = 1.5f;
        var skillShot = Asset("FlySkillBullet", typeof(BoxCollider), typeof(FlySkillBullet)).GetComponent<FlySkillBullet>();
        skillShot.moveSpeed = 30;
        skillShot.attackDamage = 10;
        skillShot.deathTF = flyHit;
        tanks = Rows(Data.MaxPlayer, i =>
        {
            if (i != (int)PlayerEnum.Tank5) return Tank("Tank" + i, assets, i).gameObject;
            // The transforming tank: its car and robot forms, the robot hidden until it transforms.
            var root = Asset("Tank" + i);
            var forms = root.AddComponent<Player_CarAndRobot>();
            forms.playerCar = Tank("Car", root.transform, i);
            forms.playerRobort = Tank("Robot", root.transform, i);
            forms.playerRobort.gameObject.SetActive(false);
            // Both forms play their skill's clips (SkillPre, Skill, SkillEnd), the first and last with an effect the code
            // shows (one step over the SkillPre clip, one over the Skill clip); they keep their size; the robot poses after
            // 5 s idle.
            foreach (var form in new[] { forms.playerCar, forms.playerRobort })
            {
                form.BePlayerTransform = form.IsHaveSkillAnima = form.GoldSkillPre.isSkillPre = true;
                foreach (var effect in new[] { form.GoldSkillPre, form.GoldSkillEnd })
                {
                    effect.SkillSteps = new[] { new Skill.SkillStep { skillStepTF = Make("Step", effect.transform, false).transform, isAutoHide = true, HideWithAnim = 1 } };
                    effect.gameObject.SetActive(false);
                }
                form.initScale_Car = form.initScale_Robot = Vector3.one;
                form.MaxSpecialPoseDelayTM = 5;
            }
            forms.playerRobort.BeTransformRobot = true;
            return root;
        });
        planes = Rows(Data.MaxFollowC, i =>
        {
            var plane = Asset("Plane" + i, typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(FollowC)).GetComponent<FollowC>();
            plane.id = i;
            plane.reviveAC = Blanks<AudioClip>(1);
            // It follows 3 above the tank and regroups from 15 away; it sees targets within 20 (the view's half width) and
            // attacks from 10.
            plane.standHightVal = 3;
            plane.LockSceneDis = 15;
            plane.FoundMonsterDis = 20;
            plane.CanAttackDis = 10;
            plane.skillEffect = Asset("PlaneSkill" + i);
            Spawner(plane.skillEffect, planeBullet);
            plane.followCskill.gameObject.SetActive(false);  // shown to fire the missile
            plane.followCskill.bullet = missile.gameObject;
            // Its attack, shown on each Attack (one a second; every third also fires the missile): three volleys 0.2 s
            // apart of a bullet from each wing at the target, then it hides.
            plane.shootpoint = Array.ConvertAll(Kids<Transform>(plane, "ShootPoint", 2), t => t.gameObject);
            plane.shootpoint[0].transform.localPosition = Vector3.left / 2;
            plane.shootpoint[1].transform.localPosition = Vector3.right / 2;
            plane.perShootTime = 1;
            plane.ShootNumToMissile = 3;
            plane.normalAttack.bullet = planeShot.gameObject;
            plane.normalAttack.shootNum = 3;
            plane.normalAttack.shootCD = 0.2f;
            plane.normalAttack.gameObject.SetActive(false);
            plane.gameObject.layer = LayerMask.NameToLayer("Player");  // enemy bullets hit it
            // In the sky it follows the pointer at 20 a second (+10 each second) and shoots from itself each 0.1 s; its fly
            // skill brings a skill plane in at the view's left edge, which flies on for 1 s at 10, fires for 2 s (a bullet
            // each 0.2 s), then 0.5 s later homes on a sky enemy at 20 and hits it for 20 (+5 a level).
            plane.flyMoveSpeed = 20;
            plane.flyMoveASpeed = 10;
            var shoot = plane.flyShoot.AddComponent<FlyShoot>();
            shoot.Bullets = new[] { new FlyShoot.BulletType { BulletObj = flyShot, creatMutiple = 1 } };
            shoot.FirePoint = new[] { shoot.transform };
            shoot.CurFireCD = 0.1f;
            plane.flySkill.addFlySkills = new[] { new FollowCFlySkill.AddFlySkill { CreatPositionOfViewY = 0.5f, TrackDelayTime = 0.5f } };
            var skillPlane = plane.flySkill.flySkillObj;
            skillPlane.gameObject.SetActive(false);  // the pool shows its copies
            skillPlane.gameObject.AddComponent<BoxCollider>();
            skillPlane.bulletObj = skillShot.gameObject;
            skillPlane.moveSpeed = 10;
            skillPlane.moveTime = 1;
            skillPlane.ShootBulletAllTime = 2;
            skillPlane.shootBulletDelayTime = 0.2f;
            skillPlane.moveTrackSpeed = 20;
            skillPlane.attack = 20;
            skillPlane.addAttack = 5;
            skillPlane.DeadEffect = flyHit;
            return plane;
        });
        var e = Body<Enemy>("Enemy");
        e.gameObject.layer = LayerMask.NameToLayer("Enemy");
        e.baseBlood = 100;
        e.bloodAdd = 10;
        // It walks at 3 to within 2 of the tank and, having no attacks of its own, hits it each second for 10 +2 a chapter
        // level.
        e.MoveSpeed = 3;
        e.canAttackDis = 2;
        e.newAttackCD = 1;
        e.attackHurtval = 10;
        e.attackAdd = 2;
        enemy = e.gameObject;
        cage = Asset("Cage", typeof(CapsuleCollider), typeof(Cage));
        // Freed, the squirrel falls at 5, then runs off at 5 for 2 s; its rescue owns the first partner.
        var squirrel = Make("Squirrel", cage.transform, true, typeof(Animator), typeof(Squirrel)).GetComponent<Squirrel>();
        squirrel.partnerID = 2001;
        squirrel.downSpeed = squirrel.escapeSpeed = 5;
        squirrel.escapeTm = 2;
        var fly = Boss<BossFly>();
        fly.objEnum = ObjectEnum.OBJ_Boss;
        fly.baseHp = 100;
        // Below half its HP (its default) BossFly takes off, its gas played once. In the sky the fly shots know it by its
        // tag; it flies its path, 6 to the left and back over and over, and at the far end stops for its two attacks in
        // turn, each throwing three pieces of garbage (enemy bullets of 10) back at the plane.
        fly.tag = "Enemy";
        fly.GasAniLoops = 1;
        fly.SkyGasAniObj = Asset("SkyGas");
        Wire(fly.gameObject.AddComponent<MovePathControl>());
        var garbage = Shot(Bullet.SelfType.Enemy, 10);
        garbage.name = "Garbage";  // the pool knows a prefab by its name
        fly.attacks = Rows(2, i =>
        {
            var attack = Make("Attack" + i, fly.transform, false, typeof(NormalSkill)).GetComponent<NormalSkill>();
            var step = Make("Throw", attack.transform, false).transform;
            step.localRotation = Quaternion.Euler(0, 180, 0);
            Spawner(step.gameObject, garbage).isHideByOther = true;
            attack.SkillSteps = new[] { new Skill.SkillStep { StartWithAnim = 0.2f, HideWithAnim = 0.9f, isAutoHide = true, skillStepTF = step } };
            return attack;
        });
        var path = Path("BossFlyPath", true, new Vector3(0, 0, -6));
        var stop = path.GetComponentInChildren<PathPointItem>(true);
        stop.BeChangeAni = true;
        stop.changeAnimaType.bossState = ObjectBase.StateEnum.Attack;
        bossPath = path.transform;
        var b0 = Boss<Boss0_0>();
        b0.isBoss = true;
        b0.baseBlood = 100;
        // It walks in at 5. Its one attack, again after 3 s of cooldown: its "Attack0" clip, halfway, shows the spawner that
        // fires three of its bullets (10 +2 a chapter level) at the tank, hidden at the clip's end.
        b0.MoveSpeed = 5;
        var shot = Shot(Bullet.SelfType.Enemy, 10);
        shot.AttackAddWithlevel = 2;
        var volley = Make("Attack0", b0.transform, false, typeof(NormalSkill)).GetComponent<NormalSkill>();
        volley.skillCd = 3;
        var fire = Make("Fire", volley.transform, false);
        Spawner(fire, shot).isHideByOther = true;
        volley.SkillSteps = new[] { new Skill.SkillStep { StartWithAnim = 0.5f, HideWithAnim = 1, isAutoHide = true,
            skillStepTF = fire.transform } };
        b0.attacks = new[] { volley };
        b0.attackConfigs = new[] { new AttackConfig() };
        bossFly = fly.gameObject;
        boss0 = b0.gameObject;
        // The fly waves' sky enemy (HP 20, +2 a chapter level), which the fly shots know by its tag; it flies its path,
        // straight 40 to the left at 5 a second.
        var sky = Body<SpecialEnemy>("SkyEnemy");
        Wire(sky.gameObject.AddComponent<MovePathControl>());
        sky.tag = "FlyEnemy";
        sky.objEnum = ObjectEnum.OBJ_Enemy;
        sky.baseHp = 20;
        sky.baseHpAdd = 2;
        skyEnemy = sky.gameObject;
        skyPath = Path("SkyPath", false, new Vector3(0, 0, -40)).transform;
        biontHp = Asset("BiontHp", typeof(BiontHp));
        biontHp.GetComponent<BiontHp>().HpSprite = Blanks<Sprite>(3);
        hurtNum = Asset("HurtNum", typeof(UINumber));
        critNum = Asset("CritNum", typeof(UINumber));
        cloud = Asset("Cloud", typeof(Animator));
        dialogue = Asset("Dialogue", typeof(Conversation));
        dialogue.GetComponent<Conversation>().PlayerDialogues = Array.ConvertAll(goals, g => new Conversation.Dialoue { kind = g,
            typeDias = new[] { new Conversation.TypeDia { type = RoleType.T_Tank, word = "出发!", speakAudio = new AudioClip(), speakSecond = 1 },
                new Conversation.TypeDia { type = RoleType.T_Plane, word = "跟上!", speakAudio = new AudioClip(), speakSecond = 1 } } });
        // The trial tank's arrival: it falls from above and, landing, takes the player's place (tank 4 in the first two chapters).
        var arrival = Asset("NewPlayerEffect", typeof(BoxCollider), typeof(CreatNewPlayer)).GetComponent<CreatNewPlayer>();
        arrival.MoveSpeed = 30;
        arrival.chapterNewPlayer = Rows(2, i => new CreatNewPlayer.ChapterNewPlayer { chapterI = i, playerI = (int)PlayerEnum.Tank5 });
        newPlayer = arrival.gameObject;
        foreach (var weather in new[] { weatherType.Snow, weatherType.Leaf }) Prefab("Weather/" + weather);

        // A level scene run on its own (CameraMgr without GameData) builds these; its players list ends in a test role each.
        foreach (var pool in new[] { "UiPool", "ObjectPool", "PathPool" }) Prefab("TestFor/" + pool, typeof(Pool));
        Resources.Register("TestFor/GameData", Activated(GameDataObject(assets)));
        var players = Prefab("TestFor/GamePlayers", typeof(GamePlayers)).GetComponent<GamePlayers>();
        players.players = Rows(Data.MaxPlayer + 1, i => tanks[i % Data.MaxPlayer]);
        players.followCs = Rows(Data.MaxFollowC + 1, i => planes[i % Data.MaxFollowC]);
        Chapters(Prefab("TestFor/ChaptersMgr", typeof(ChapterMgr)).GetComponent<ChapterMgr>());
        Prefab("TestFor/SpriterNumberMgr", typeof(SpriterNumberMgr));
        Prefab("TestFor/WeatherMgr", typeof(WeatherMgr));
        Resources.Register("TestFor/SoundEffectMgr", Activated(SoundObject(assets)));
    }

    static Player Tank(string name, Transform parent, int i)
    {
        var player = Make(name, parent, true, typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(Player)).GetComponent<Player>();
        player.gameObject.layer = LayerMask.NameToLayer("Player");
        player.id = i;
        player.WalkSpeed = 4;
        player.RunSpeed = 8;
        player.MySkill = Rows(2, s => new Player.TSkill { SkillTF = Make("Skill" + s, player.transform, false).transform });
        // A skill fires its three and, shown, holds the tank in it out of the player's control (its HP bars hidden) for a
        // second, then hides (the second slot is the transforming tank's robot's); the attack fires while it is shown.
        foreach (var skill in i == (int)PlayerEnum.Tank5 ? player.MySkill : new[] { player.MySkill[0] })
        {
            Spawner(skill.SkillTF.gameObject, tankBullet).isHideByOther = true;
            var hold = skill.SkillTF.gameObject.AddComponent<TankSkill>();
            hold.SkillContinueTm = hold.CameraHideTm = 1;
        }
        // At full anger (its shells' hits fill it) the special attack fires three bullets from 0.3 of its clip, played at
        // its own speed; the tank hides it when the clip ends.
        player.IsHaveSpecialAttack = true;
        player.MySpecialAttack = new Player.SpecialAttack { SpecialAttackTF = Make("SpecialAttack", player.transform, false).transform,
            SpecialAttackAnima = 0.3f, curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1)) };
        Spawner(player.MySpecialAttack.SpecialAttackTF.gameObject, tankBullet).isHideByOther = true;
        player.NormalAttackTF.gameObject.SetActive(false);
        var fire = player.NormalAttackTF.gameObject.AddComponent<PlayerFire>();
        fire.Bullets = new[] { new PlayerFire.BulletType { BulletObj = tankShell.gameObject, creatMutiple = 1 } };
        fire.CurFireCD = 0.2f;
        Wire(fire);
        player.reviveAC = player.DeadAudio = Blanks<AudioClip>(1);
        return player;
    }

    // Made active under the inactive "Assets", as a prefab saved active is.
    static GameObject Activated(GameObject go) { go.SetActive(true); return go; }

    // A bullet prefab.
    static Bullet0 Shot(Bullet.SelfType self, int attack)
    {
        var bullet = Asset(self + "Bullet", typeof(BoxCollider), typeof(Bullet0)).GetComponent<Bullet0>();
        bullet.selfType = self;
        bullet.AttackBase = attack;
        bullet.speed = 30;
        bullet.attackMode = Bullet0.AttackMode.Collider;
        bullet.isAutoDestroy = true;
        bullet.autoDestroyDelayTime = 1;
        return bullet;
    }

    // A skill's spawner: three of the bullet, 0.2 s apart.
    static SpawnBullet Spawner(GameObject owner, Bullet0 bullet)
    {
        var spawner = owner.AddComponent<SpawnBullet>();
        spawner.SpawnObjs = new[] { bullet.gameObject };
        spawner._Spawns = Rows(3, i => new SpawnBullet.Spawn { WaveNum = 1, SpawnNum = 1, WaveInterval = 0.2f });
        return spawner;
    }

    // A fighter: its animator on the "Model" child, whose parent its state behaviours take for it; made first, so that it
    // is the animator the fighter finds among its children.
    static T Body<T>(string name) where T : Biont
    {
        var body = Asset(name, typeof(Rigidbody), typeof(CapsuleCollider));
        Make("Model", body.transform, true, typeof(Animator));
        var biont = body.AddComponent<T>();
        Wire(biont);
        return biont;
    }

    // A path prefab from its start (where the mover is) straight to `end`, at 5 a second; a loop comes back to its start.
    static PathController Path(string name, bool loop, Vector3 end)
    {
        var path = Asset(name, typeof(PathInterpolator), typeof(PathController)).GetComponent<PathController>();
        path.pathEnum = PathEnum.直线;
        path.AutoClose = loop;
        path.WrapMode = loop ? eWrapMode.LOOP : eWrapMode.ONCE;
        Make("Start", path.SplineRoot.transform, true);
        Make("End", path.SplineRoot.transform, true, typeof(PathPointItem)).transform.localPosition = end;
        return path;
    }

    // Saved inactive, as the bosses are enabled only when spawned (Boss0_0 counts itself then).
    static T Boss<T>() where T : Biont
    {
        var boss = Body<T>(typeof(T).Name);
        boss.gameObject.SetActive(false);
        return boss;
    }

    /// <summary>The chapter table and the level's inspector values on GameData's managers, with the level prefabs.</summary>
    static void ChapterTables(GameObject gameData)
    {
        Chapters(gameData.GetComponent<ChapterMgr>());
        var players = gameData.GetComponent<GamePlayers>();
        players.players = tanks;
        players.followCs = planes;
        var data = gameData.GetComponent<Data>();
        data.BiontHpObj = biontHp;
        data.uiHurtNumObj = hurtNum;
        data.uiCriticalHurtNumObj = critNum;
        data.FlyModelChangeAni = cloud;
        data.PlayerDialogue = dialogue;
        gameData.GetComponent<Constant>().BossName = Array.ConvertAll((ChapterBossEnum[])Enum.GetValues(typeof(ChapterBossEnum)), b => b.ToString().Substring(5));
    }

    /// <summary>
    /// Chapter i ("Chapter" + (i+1), level i+1): goals[i % 6]; 30 s to hold a timed chapter, one cage, one wave, the bosses
    /// in HP bars of 10 (the 钢铁破坏王 Boss0_0, the 垃圾大王 BossFly by turns), 100 m to fly. Stars: the win, within 60 s,
    /// within 30 s. Coins 100 (+5i(i-1)), no spread (also a wave's in endless mode); 3 diamonds for chapters 1, 6, 11...
    /// Combos show at 3 and 5 within 2 s, then every 5.
    /// </summary>
    static void Chapters(ChapterMgr mgr)
    {
        mgr.chaptersCtrl = Rows(Data.ChapterMaxNum, i => new ChapterMgr.ChapterContrl
        {
            chapterName = "Chapter" + (i + 1), chapterLv = i + 1, chapterType = goals[i % goals.Length], resuceAnimalModeNums = 1,
            limitTime = 30, smashCageNum = 1, targetDis = 100, bossEnum = i / goals.Length % 2 == 0 ? ChapterBossEnum.Boss_钢铁破坏王 : ChapterBossEnum.Boss_垃圾大王,
            BossHpConfigues = new[] { new ChapterMgr.ChapterContrl.BossHPConf { BossHpOfOne = 10 } },
            levelStarsCondition = new[] { new ChapterMgr.LevelStarsCondition(), new ChapterMgr.LevelStarsCondition { conditionNum = 60 },
                new ChapterMgr.LevelStarsCondition { conditionNum = 30 } },
        });
        mgr.ComboEnemyConfigues = new ChapterMgr.ComboEnemyConfs { ComboEnemyIntervalTm = 2, MaxComboIntervalAdd = 5,
            ComboEnemyConf = Rows(2, i => new ChapterMgr.ComboEnemyConfs.ComboEnemyConfigue { hitAniType = (HitAniType)i, ComboNum = 3 + 2 * i, audioclip_Combo = new AudioClip() }) };
        mgr.chapterRewardBaseCoins = 100;
        mgr.chapterCoinsAddNum = 10;
        mgr.chapterRewardDiamond = new System.Collections.Generic.List<ChapterMgr.ChapterRewardDiamond>(
            Rows(5, i => new ChapterMgr.ChapterRewardDiamond { chapterI = 1 + 5 * i, rewardNum = 3, percent = 100 }));
        mgr.NewPlayerEffect = newPlayer;
    }

    /// <summary>The level panels' slots, as their prefabs hold them.</summary>
    static void LevelPanels(Transform canvas)
    {
        var hud = canvas.Find(GamePanel.panelName).GetComponent<GamePanel>();
        // Buttons: the tank's skill, the plane's, the fly skill, the transformation.
        hud.playerSkillBtn = Rows(4, i => Make("Skill" + i, hud.transform, true, typeof(Image), typeof(Button)).GetComponent<Button>());
        hud.playerSkillCDTmImage = Kids<Image>(hud, "CD", 4);
        hud.joystick.joystickCenter.gameObject.AddComponent<Image>();
        hud.joystick.joystickRect.anchoredPosition = new Vector2(150, 150);  // bottom left, in the 960-wide UI
        Kids<Transform>(hud.joystick.leftFlag, "Flag", 2);
        Kids<Transform>(hud.joystick.rightFlag, "Flag", 2);
        hud.bossHp.nameImg = Blanks<Sprite>(8);
        hud.bossHp.hpImgs = Blanks<Sprite>(6);
        hud.stopPanel.gameObject.SetActive(false);
        // The combo popup, saved hidden: a picture for each combo kind. The head portrait: a head for each tank, its HP and
        // anger gauges.
        hud.gameDoubleHit.aniImgs = Blanks<Sprite>(Enum.GetValues(typeof(HitAniType)).Length);
        hud.gameDoubleHit.gameObject.SetActive(false);
        var head = Make("HeadIma", hud.transform, false, typeof(HeadIma));
        head.GetComponent<HeadIma>().headSprite = Blanks<Sprite>(Data.MaxPlayer);
        head.SetActive(true);
        Wire(hud.flyShootPanel.AddComponent<FlyRunPanel>());  // the fly mode's start and boss tips
        // The goal banner: a boss picture each, two lines of words a goal (two a boss for the boss goal).
        hud.taskShow.resuceBossImg = Blanks<Sprite>(6);
        hud.taskShow.taskTip.waveType = Rows<Texture>(2, i => new Texture2D(1, 1));  // a wave, the last wave
        hud.taskShow.taskStart.taskWordTX = Kids<Text>(hud.taskShow.taskStart, "Word", 2);
        hud.taskShow.taskStart.taskWords = Array.ConvertAll(goals, g => new TaskStart.TaskWord { chapterType = g,
            taskwords = Rows(g == ChapterTargetType.Resuce_Boss ? 12 : 2, j => g + " " + j) });

        // The settle panels' goal and reward rows.
        foreach (var t in canvas.GetComponentsInChildren<SettleTarget>(true))
        {
            t.targetList = Kids<Transform>(t, "Target", 3);
            t.targetGet = Kids<Transform>(t, "Get", 3);
            t.targetTexts = Kids<Text>(t, "Text", 3);
        }
        foreach (var r in canvas.GetComponentsInChildren<SettleReward>(true))
        {
            r.rewardItems = Kids<Transform>(r, "Reward", 2);
            r.particles = Kids<Transform>(r, "Particle", 2);
            r.rewardNums = Kids<Text>(r, "Num", 2);
        }

        // The chapter map: 5 areas of 5 buttons, three stars each; button art (locked, next, passed) per goal.
        var select = canvas.Find(PanelSelectChapter.panelName).GetComponent<PanelSelectChapter>();
        Wire(select.btnYSQTF.gameObject.AddComponent<BtnYSQ>());
        select.chapterImgType = Array.ConvertAll(goals, g => new PanelSelectChapter.ChapterBtnType { targetType = g, chapterImg = Blanks<Sprite>(3) });
        foreach (var area in Kids<Transform>(select.chapterMap.chapters, "Area", 5))
            foreach (var item in Kids<ChapterItem>(area, "Chapter", 5))
            {
                item.btn.gameObject.AddComponent<Image>();
                item.starsTF = Kids<Transform>(item, "Star", 3);
            }

        var endless = canvas.Find(PanelLevelGoalEndLess.panelName).GetComponent<PanelLevelGoalEndLess>();
        endless.btnStartTF.gameObject.AddComponent<BtnEndless>();
        // The treasure's slots: coins, fragments, diamonds.
        var box = canvas.Find(PanelEndLessGetTreasure.panelName).GetComponent<PanelEndLessGetTreasure>();
        box.getRewardAni = Array.ConvertAll(Kids<Transform>(box, "Reward", 3), t => t.gameObject);
        box.rewardAnis = Kids<Animator>(box, "Ani", 3);
        box.rewardIMG = Kids<Image>(box, "Img", 3);
        box.rewardNumTX = Kids<Text>(box, "Num", 3);
        box.showTreasureTM = 1;
        box.getRewardDelay = 0.2f;
        box.showRewardTM = 2;
        // The supply panel: a picture for each tank's slot (0-5) and each plane, its three reward tips and repair words.
        var supply = canvas.Find(PanelSupply.panelName).GetComponent<PanelSupply>();
        supply.SupplyItemIMGs = Blanks<Sprite>(6 + Data.MaxFollowC);
        supply.BgAni.updateMode = supply.repairRoleAni.updateMode = AnimatorUpdateMode.UnscaledTime; // they play while it pauses the game
        supply.RewardTipWords = Kids<Transform>(supply, "Tip", 3);
        supply.RepairTX = Kids<Text>(supply, "Repair", 3);
    }

    /// <summary>
    /// A level scene's own objects, made when it loads: the camera (looking along -x at the z-scrolling level) with the
    /// level's gates at 0 and 70, the start point 5 on, a room with its wave at 20 (its doors at 20 and 25), and the goal's
    /// objects: the win point at 60, the cage or the boss in the room (then the last, but for BossFly, which ends in the
    /// sky), the take-off trigger at 10 and the fly mode; the first chapter's lesson trigger. "EndLessMode": three stations 100 apart, each a last room of one enemy.
    /// </summary>
    static void BuildLevelScene(string name)
    {
        if (name == "Clear") return;
        var cam = Make("Main Camera", null, false, typeof(Camera), typeof(CameraMgr));
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(0, -90, 0);
        var view = cam.GetComponent<CameraMgr>();
        view.Orideepth = 20;
        view.lookTarget = null;  // left empty in the scene: the camera finds the player
        // The level's fixed gates: the start behind the start point, the end past the win point.
        view.doorS.SetParent(null);
        view.doorE.SetParent(null);
        view.doorE.position = new Vector3(0, 0, 70);
        Make("StartPoint", null, true).transform.position = new Vector3(0, 0, 5);
        Make("Ground", null, true, typeof(BoxCollider)).layer = LayerMask.NameToLayer("Scene");
        cam.SetActive(true);  // its Awake finds the start point (and, started on its own, builds the managers there)
        if (name == "EndLessMode")
        {
            for (int i = 0; i < 3; i++)
            {
                var station = Make("Station" + i, null, true).transform;
                station.position = new Vector3(0, 0, 20 + 100 * i);
                Room(Make("Rooms", station, true).transform, true, enemy);
            }
            return;
        }
        var row = Array.Find(ChapterMgr.self.chaptersCtrl, c => c.chapterName == name);
        var goal = row.chapterType;
        // BossFly's room is not the last: the boss escapes from it to the sky, where the fly mode's wave ends the chapter.
        bool boss = goal == ChapterTargetType.Resuce_Boss, skyBoss = boss && row.bossEnum == ChapterBossEnum.Boss_垃圾大王;
        var room = Room(null, goal == ChapterTargetType.Resuce_Animal_Mode || boss && !skyBoss,
            goal == ChapterTargetType.SmashCage ? cage : boss ? null : enemy);
        room.transform.position = new Vector3(0, 0, 20);
        if (boss) room.EnemyWaves[0].BossEnemys = new[] { new EnemyCreat.BossClass { Obj = skyBoss ? bossFly : boss0, enemyCreatPosition = room.transform } };
        // BossFly, taken off, comes back as the fly mode's wave.
        if (skyBoss) FlyMode(new[] { Sky(bossFly, 0.8f, 0, bossPath) });
        if (goal == ChapterTargetType.Reach_End) Make("WinPoint", null, true, typeof(BoxCollider), typeof(WinPoint)).transform.position = new Vector3(0, 0, 60);
        // The first chapter's tutorial: passing 12 ends the moving lesson and opens the attacking one a second later.
        if (row.chapterLv == 1)
        {
            var teach = Make("Teach", null, false, typeof(BoxCollider), typeof(Teach));
            teach.transform.position = new Vector3(0, 0, 12);
            teach.GetComponent<Teach>().attackTeachTime = 1;
            teach.SetActive(true);
        }
        if (goal == ChapterTargetType.FlyDistance)
        {
            // Passing 10 sends the plane up; its wave is eight sky enemies 3 s apart, and the flight counts its distance.
            Make("StartFly", null, true, typeof(BoxCollider), typeof(StartFly)).transform.position = new Vector3(0, 0, 10);
            var waves = FlyMode(Rows(8, i => Sky(skyEnemy, 0.9f, 3, skyPath)));
            waves.gameObject.AddComponent<ReachEndFlyMode>();
        }
    }

    // The fly mode, 100 up: its camera 20 off looking along -x, the plane taken up to 10 left of the view's centre; its
    // one wave comes a second after the flight starts.
    static FlyEnemyWave FlyMode(EnemyInitial[] enemies)
    {
        var model = Make("FlyShootModel", null, false, typeof(FlyShootModel)).GetComponent<FlyShootModel>();
        model.transform.position = new Vector3(0, 100, 0);
        model.thisCamera.tag = "MainCamera";
        model.thisCamera.transform.localPosition = new Vector3(20, 0, 0);
        model.thisCamera.transform.rotation = Quaternion.Euler(0, -90, 0);
        model.targetPos.localPosition = new Vector3(0, 0, -10);
        var waves = model.flyEnemyWave.AddComponent<FlyEnemyWave>();
        var wave = Make("Wave", waves.transform, false, typeof(FlyEnemyWaveCreat)).GetComponent<FlyEnemyWaveCreat>();
        wave.waitTime = 1;
        wave.enemyCreats = enemies;
        waves.enemyCreatWaves = new[] { wave };
        model.gameObject.SetActive(true);
        return waves;
    }

    // A fly wave's entry: the prefab comes in at x of the view's width (at half its height) on its path; the next `next` s later.
    static EnemyInitial Sky(GameObject obj, float x, float next, Transform path) => new EnemyInitial { enemyObj = obj,
        CreatPositionOfViewX = x, CreatPositionOfViewY = 0.5f, NextTime = next,
        movePaths = new System.Collections.Generic.List<AddMovePath> { new AddMovePath { movePath = path } } };

    // A fighting room: two open doors, one wave of the given prefab (none for a boss room).
    static EnemyCreat Room(Transform parent, bool last, GameObject spawn)
    {
        var room = Make("Room", parent, false, typeof(BoxCollider), typeof(EnemyCreat)).GetComponent<EnemyCreat>();
        room.DoorTFs = Kids<Transform>(room, "Door", 2);
        room.DoorTFs[1].localPosition = new Vector3(0, 0, 5);  // its far door; closed, the doors hold 10 further out each
        foreach (var door in room.DoorTFs) door.gameObject.SetActive(false);
        // The wave comes in at the view's right edge.
        room.EnemyWaves = new[] { new EnemyCreat.Wave { Enemys = spawn ? new[] { new EnemyClass { Obj = spawn, CreatPositionOfView = 0 } } : new EnemyClass[0],
            BossEnemys = new EnemyCreat.BossClass[0] } };
        room.isEndAttackRoom = last;
        room.gameObject.SetActive(true);
        return room;
    }
}
