// The roles' part of the scenes and inspector (see Scenes.cs): the role tables, the role display models, the sound and
// art lists, and the roster panels' slots.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static Transform[] tankModels, planeModels;

    /// <summary>n blank placeholders of an art type (sprites, clips).</summary>
    static T[] Blanks<T>(int n) where T : new() => Rows(n, i => new T());

    static CostDatas Cost(PayTypeEnum type, int num, int item = 0) => new CostDatas { costType = type, costNum = num, buyItemId = (ItemEnum)item };

    static RoleCost Price(PayTypeEnum type, int num, int item = 0, int debris = 0, int debrisNum = 0) =>
        new RoleCost { buyRoleCost = Cost(type, num, item), beUseDebris = debris != 0, debrisType = (ItemEnum)debris, costDedirsNum = debrisNum };

    /// <summary>The role display models (art: a blank model each).</summary>
    static void RolePrefabs()
    {
        tankModels = Models(RoleType.T_Tank);
        planeModels = Models(RoleType.T_Plane);
    }

    static Transform[] Models(RoleType type) => Rows(Data.MaxPlayer, i =>
    {
        var model = Asset(type + i.ToString(), typeof(UiRole));
        model.GetComponent<UiRole>().roleType = type;
        return model.transform;
    });

    /// <summary>
    /// The role tables. Tank i: HP 100+50i (+20 a level), attack 10+10i (+2 a level), damage rolled at x1 to x1.5, one skill
    /// of 3 s, anger 100 (+10 a combo); tank 4 transforms every 10 s. Plane i: HP 80+40i (+10 a level), attack 5+5i (+1),
    /// damage rolled at x2 to x2.5, one skill of 4 s. Ten levels, level n to n+1 for 100n coins, one-click max is charge 49.
    /// Tank 1 costs 1000 coins, tank 2 100 diamonds or 20 of its fragments (item 30), tanks 3 and 4 real money (charges 13,
    /// 14); plane i costs 500i coins, planes 2 and 3 also 20 and 30 fragments (items 32, 33). Repair: 10 coins above 80 %
    /// HP, 20 above 50 %, else 30 (also the revive price).
    /// </summary>
    static void RoleTables(GameObject gameData)
    {
        var data = gameData.GetComponent<Data>();
        data.PlayerPropertys = Rows(Data.MaxPlayer, i => new Data.PlayerProperty { Name = "坦克" + (i + 1), BaseHp = 100 + 50 * i, HpAddWithLevel = 20,
            BaseDamage = 10 + 10 * i, DamageAddWithLevel = 2, ColliderDamage = 10, ColliderDamageAddWithLevel = 1, MinDamagePercent = 1,
            MaxDamagePercent = 1.5f, MaxAngry = 100, AngleAddWithCombo = 10, transfromCD = 10, SkillPropertys = Skills(3) });
        data.FollowCPropertys = Rows(Data.MaxFollowC, i => new Data.PlayerProperty { Name = "飞机" + (i + 1), BaseHp = 80 + 40 * i, HpAddWithLevel = 10,
            BaseDamage = 5 + 5 * i, DamageAddWithLevel = 1, ColliderDamage = 5, ColliderDamageAddWithLevel = 1, MinDamagePercent = 2,
            MaxDamagePercent = 2.5f, MaxAngry = 100, AngleAddWithCombo = 10, SkillPropertys = Skills(4) });
        data.UiRole_Tank = tankModels;
        data.UiRole_Plane = planeModels;

        var rc = gameData.GetComponent<RoleCostData>();
        rc.MaxLevel = 10;
        rc.maxLevelCost = Cost(PayTypeEnum.RMB, 0, 49);
        rc.upLVCost = Rows(rc.MaxLevel + 1, i => Cost(PayTypeEnum.Coin, 100 * i));
        rc.tankProperty = Rows(Data.MaxPlayer, i => new RoleProperty { starLv = i, baseAttack = 10 + 10 * i, attackWithLevel = 2, fightMulitpleWithAttack = 2, fightMulitpleWithHp = 0.5f });
        rc.planeProperty = Rows(Data.MaxFollowC, i => new RoleProperty { starLv = i, baseAttack = 5 + 5 * i, attackWithLevel = 1, fightMulitpleWithAttack = 2, fightMulitpleWithHp = 0.5f });
        rc.buyTankCost = new[] { Price(PayTypeEnum.Coin, 0), Price(PayTypeEnum.Coin, 1000), Price(PayTypeEnum.Diamond, 100, 0, ItemID.SuiPian_RoleT_3, 20),
            Price(PayTypeEnum.RMB, 0, 13), Price(PayTypeEnum.RMB, 0, 14) };
        rc.buyPlaneCost = Rows(Data.MaxFollowC, i => Price(PayTypeEnum.Coin, 500 * i, 0, i == 2 ? ItemID.SuiPian_RoleP_3 : i == 3 ? ItemID.SuiPian_RoleP_4 : 0, 10 * i));
        rc.repairCost = new[] { Repair(80, 10), Repair(50, 20), Repair(0, 30) };

        var constant = gameData.GetComponent<Constant>();
        constant.gameObjImgs = Blanks<Sprite>(7);  // 0 diamond, 1 coin, 2 stamina, 3-4 tank fragments, 5-6 plane fragments
        constant.starLvImg = Blanks<Sprite>(Data.MaxPlayer);
        constant.tankDebrisImg = Blanks<Sprite>(Data.MaxPlayer);
        constant.planeDebrisImg = Blanks<Sprite>(Data.MaxFollowC);
    }

    static Data.PlayerProperty.SkillProperty[] Skills(float cd) => new[] { new Data.PlayerProperty.SkillProperty { SkillCD = cd, SkillAudioClip = new AudioClip() } };

    static RepairCostData Repair(int percent, int coins) => new RepairCostData { repairPercent = percent, costType = PayTypeEnum.Coin, costNum = coins };

    /// <summary>The sound, on at the start; its lists: a voice for each role, three star sounds, the win and endless-win sounds.</summary>
    static void SoundTables(SoundEffectMgr sound)
    {
        sound.beAllSoundPlay = true;
        sound.E_UI_Tank = Blanks<AudioClip>(Data.MaxPlayer);
        sound.E_UI_TankCar = Blanks<AudioClip>(Data.MaxPlayer);
        sound.E_UI_Plane = Blanks<AudioClip>(Data.MaxFollowC);
        sound.E_UI_PlaneAir = Blanks<AudioClip>(Data.MaxFollowC);
        sound.E_Settle_Star = Blanks<AudioClip>(3);
        sound.E_Pass_Level = Blanks<AudioClip>(1);
        sound.E_EndlessSuccess = Blanks<AudioClip>(2);
    }

    /// <summary>UiMgr's lists: the tank skills' sounds (the skill, the plane's skill, the fly skill).</summary>
    static void UiTables(UiMgr mgr)
    {
        mgr.playerSkillAudios = new[] { new UiMgr.PlayerSkillAudio { audioClips = Blanks<AudioClip>(3) } };
    }

    /// <summary>
    /// The roster's views, as their prefabs hold them: the rank colours and outlines of every role card, a stand and a
    /// model slot a role in every role display, the trial and buy panels' showcase, the buy tips' heads, the garage
    /// camera's turn times.
    /// </summary>
    static void RosterPanels(Transform canvas)
    {
        foreach (var sort in canvas.GetComponentsInChildren<SortCompent>(true))
        {
            sort.textColor = Rows(Data.MaxPlayer, i => Color.white);
            sort.sortNameUI.gameObject.AddComponent<Outline>();
            sort.roleLvTX.gameObject.AddComponent<Outline>();
        }
        foreach (var show in canvas.GetComponentsInChildren<ShowTanks>(true))
            show.tanksItem = Slots(show.uiTanks = Kids<Transform>(show, "Tank", Data.MaxPlayer));
        foreach (var show in canvas.GetComponentsInChildren<ShowPlanes>(true))
            show.planesItems = Slots(show.uiPlane = Kids<Transform>(show, "Plane", Data.MaxFollowC));
        var buy = Make(PanelTryUseRole.buyPanelName, canvas, false, typeof(Canvas), typeof(PanelTryUseRole)).GetComponent<PanelTryUseRole>();
        foreach (var trial in new[] { canvas.Find(PanelTryUseRole.panelName).GetComponent<PanelTryUseRole>(), buy })
        {
            trial.roleShowPanelTF.tanksTF = Kids<Transform>(trial.roleShowPanelTF, "Tank", Data.MaxPlayer);
            trial.roleShowPanelTF.planesTF = Kids<Transform>(trial.roleShowPanelTF, "Plane", Data.MaxFollowC);
        }
        canvas.Find(PanelBuyRoleTips.panelName).GetComponent<PanelBuyRoleTips>().headimg = Blanks<Sprite>(2);  // 0 plane, 1 tank
        PanelCarport.self.camerachange.leftRightTime = PanelCarport.self.camerachange.upDownTime = 0.5f;
    }

    /// <summary>The slot each stand holds its model in.</summary>
    static Transform[] Slots(Transform[] stands) => Array.ConvertAll(stands, stand => Make("Item", stand, true).transform);
}
