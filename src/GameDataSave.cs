/*
 * Loads, resets and saves the player's progress: item counts in the item manager, plus purchase
 * flags, chapter stars and role hit points stored as integer keys through LPlayerUtils and copied
 * into the shared Data.self arrays. ReadGameData is the entry point. It first runs the optional
 * full reset, then forces the default unlocks, reads the purchase flags and applies an optional
 * chapter override. Last, it reads role hit points and chapter stars. The other static methods
 * query and change ownership, role levels and the passed-chapter counter during play, and the Save
 * methods write Data.self values back under the same keys the readers use.
 */
using UnityEngine;
using DG.Tweening;
using AttributeTool;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameDataSave
{

    /// <summary>
    /// 读取数据
    /// </summary>
    public static void ReadGameData()
    {


        // Runs before everything else so that a reset, when enabled, leaves clean item counts for
        // the unlock lines and reads below.
        SetClearAllData();

        //解开以前角色的锁
        LItemManager.Instance.GetItem(ItemID.G_SummonC).Count = 1;
        LItemManager.Instance.GetItem(ItemID.G_TankBullet).Count = 1;
        // Raises a non-positive counter to exactly 1 by adding its negation plus one; a count of
        // -2 gets 3 added.
        if (LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count <= 0) LItemManager.Instance.AddItem(ItemID.G_PassChapterNum, -LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count + 1);

        //Vip存储
        PanelVip.beBuyVip1 = (LPlayerUtils.GetInt("beBuyVip1", 0)) == 1 ? true : false;
        PanelVip.beBuyVip2 = (LPlayerUtils.GetInt("beBuyVip2", 0)) == 1 ? true : false;
        PanelGiftRole1CJ.beBuyGiftCJ = (LPlayerUtils.GetInt("beBuyGiftCJ", 0)) == 1 ? true : false;
        PanelGiftQGLW.beBuyGiftQGLW = (LPlayerUtils.GetInt("beBuyGiftQGLW", 0)) == 1 ? true : false;
        PanelGiftRole2WD.beBuyGiftWD = (LPlayerUtils.GetInt("beBuyGiftWD", 0)) == 1 ? true : false;

        PanelGiftLHQ.beBuyGiftLHQ = (LPlayerUtils.GetInt("beBuyGiftLHQ", 0)) == 1 ? true : false;


        //为了方便，可以在外部设置 到哪一关
        if (InitSet.self != null && InitSet.self.SetChapterI > 0)
        {
            // Adding the difference sets the counter to exactly SetChapterI, lowering it as well
            // as raising it; a current count of 7 with SetChapterI 3 adds -4.
            int curMaxChapterI = LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count;
            LItemManager.Instance.AddItem(ItemID.G_PassChapterNum, InitSet.self.SetChapterI - curMaxChapterI);
        }




        //飞机属性
        ReadRoleProperty();
        //关卡星星
        ReadChapterStars();
    }

    public static void SetClearAllData()
    {
        // Skips the reset only when InitSet exists and its flag is off; with no InitSet instance
        // the reset runs.
        if (InitSet.self != null && !InitSet.self.beClearAllData) return;
        //清除数据物品数量
        for (int i = 0; i < 100; i++)
        {
            // Scans item ids 0 to 99 and skips ids the manager has no item for.
            LItem itemI = LItemManager.Instance.GetItem(i);
            if (itemI==null) continue;
            itemI.Count = 0;
            itemI.Level = 1;
           
            // Energy starts full, and the chapter counter, default character and default bullet
            // start at 1; every other scanned item is left at count 0, level 1.
            if (i == ItemID.G_Energy)
                itemI.Count = EnargyMgr.self.MAX_NUM;
            else if (i == ItemID.G_PassChapterNum)
                itemI.Count = 1;
            else if (i == ItemID.G_SummonC)//解开默认的角色
                itemI.Count = 1;
            else if (i == ItemID.G_TankBullet)//解开默认的子弹
                itemI.Count = 1;

        }
        //存储
        LPlayerUtils.Save("saveGetLoginRewardNum", 0);
        LPlayerUtils.Save( "saveGetLoginRewardDay", 0);

        LPlayerUtils.Save("beBuyVip1", 0);
        LPlayerUtils.Save( "beBuyVip2", 0);
        LPlayerUtils.Save( "beBuyGiftCJ", 0);
        LPlayerUtils.Save( "beBuyGiftQGLW", 0);
        LPlayerUtils.Save( "beBuyGiftWD", 0);

        // Stars are zeroed and saved, and role hit points are recomputed in memory from the role
        // levels as they stand after the item loop above.
        ClearChapterStars();
        ClearRoleProperty();
    }
    /// <summary>
    /// 是否拥有物品
    /// </summary>
    public static bool BeHas(int itemId)
    {
        // True only for a positive count.
        if (LItemManager.Instance.GetItem(itemId).Count <= 0) return false;
        else return true;
    }
    /// <summary>
    /// 购买物品
    /// </summary>
    public static void BuyItem(int itemId)
    {
        LItemManager.Instance.AddItem(itemId, 1);
    }

    /// <summary>
    /// 是否拥有角色
    /// </summary>
    public static bool BeHas(RoleType roleType, int roleI)
    {
        int roleItemID = ItemID.GetRoleItemID(roleType, roleI);
        // A role with no item record counts as not owned.
        if (LItemManager.Instance.GetItem(roleItemID) != null && LItemManager.Instance.GetItem(roleItemID).Count > 0) return true;
        else return false;
    }
    /// <summary>
    /// 购买角色
    /// </summary>
    public static void BuyRole(RoleType roleType, int roleI)
    {
        int roleItemID = ItemID.GetRoleItemID(roleType, roleI);
        LItemManager.Instance.AddItem(roleItemID, 1);

        //当角色变化时，更新飞机血量
        Data.self.UpdateLvRoleHp(roleType, roleI, false);
        // Refreshes the UI after the hit points are recomputed for the newly bought role.
        Data.self.ShowUpdateUI();
    }

    /// <summary>
    /// 获取角色等级
    /// </summary>
    public static int GetLevel(RoleType roleType, int roleI)
    {
        int roleItemID = ItemID.GetRoleItemID(roleType, roleI);
        // A missing role item reports level 1.
        if (LItemManager.Instance.GetItem(roleItemID) == null) return 1;
        else return LItemManager.Instance.GetItem(roleItemID).Level;
    }
    /// <summary>
    /// 角色升级
    /// </summary>
    /// <returns>true:到达最大等级</returns>
    public static bool AddLevel(RoleType roleType, int roleI)
    {
        int roleItemID = ItemID.GetRoleItemID(roleType, roleI);
        LItemManager.Instance.UpgradeItem(roleItemID);
        //是否达到最大
        if (LItemManager.Instance.GetItem(roleItemID).Level >= RoleCostData.self.MaxLevel) return true;
        else return false;
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    public static void AddMaxLevel(RoleType roleType, int roleI)
    {
        int roleItemID = ItemID.GetRoleItemID(roleType, roleI);
        // Sets the level directly to MaxLevel instead of stepping up one level at a time.
        LItemManager.Instance.UpgradeItemTo(roleItemID, RoleCostData.self.MaxLevel);
    }



    /// <summary>
    /// 获取已通过的章节
    /// </summary>
    public static int GetPassChapterI()
    {
        LItem iL = LItemManager.Instance.GetItem(ItemID.G_PassChapterNum);
        if (iL != null)
        {
            // A non-positive counter is first raised to 1 through AddPassChapterI.
            if (iL.Count <= 0)
                AddPassChapterI(1, true);
        }
        else
            WDebug.WLogError("获取最大关卡为空");
        // Returns the stored count minus two, or 1 when the item is missing; a count of 5 returns
        // 3.
        return iL != null ? iL.Count - 2 : 1;
    }

    /// <summary>
    /// 更新关卡
    /// </summary>
    /// <param name="addTo">是否添加到指定章节数,默认为存储章节到指定章节数</param>
    public static void AddPassChapterI(int num, bool addTo)
    {
        // In demo mode the counter is never changed.
        if (!InitSet.self.isDemo)
        {
            if (addTo)
            {
                //判断是否超出数量
                if (num > Data.ChapterMaxNum)
                {
                    num = Data.ChapterMaxNum;
                }
                int curNum = LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count;
                if (curNum < num) LItemManager.Instance.AddItem(ItemID.G_PassChapterNum, num - curNum);
            }
            else
            {
                // Without addTo, num is ignored and the counter grows by one.
                LItemManager.Instance.AddItem(ItemID.G_PassChapterNum, 1);
            }

            // Caps the counter by zeroing it and adding the maximum back, so it ends equal to
            // ChapterMaxNum.
            if (LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count > Data.ChapterMaxNum)
            {
                LItemManager.Instance.GetItem(ItemID.G_PassChapterNum).Count = 0;
                LItemManager.Instance.AddItem(ItemID.G_PassChapterNum, Data.ChapterMaxNum);
            }

        }

    }


    ////////////////////////////章节星星
    /// <summary>
    /// 读取章节星星
    /// </summary>
    public static void ReadChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            // Keys are "chapter" plus the index plus "Stars", the same keys SaveChapterStars
            // writes; a chapter with no saved key reads as 0 stars.
            Data.self.chapterStars[i] = LPlayerUtils.GetInt("chapter" + i.ToString() + "Stars", 0);
        }
    }
    /// <summary>
    /// 存储章节星星
    /// </summary>
    public static void SaveChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            LPlayerUtils.Save("chapter" + i.ToString() + "Stars", Data.self.chapterStars[i]);
        }
    }
    /// <summary>
    /// 清除章节星星
    /// </summary>
    static void ClearChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            Data.self.chapterStars[i] = 0;
        }
        // Saving right away makes the zeroed stars persist, not just the in-memory array.
        SaveChapterStars();
    }

    ///////////////////////////飞机属性
    /// <summary>
    /// 读取飞机属性
    /// </summary>
    static void ReadRoleProperty()
    {
        //玩家飞机属性
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            // With no saved value, role 0 defaults to base hp plus per-level hp times its level,
            // and every other role defaults to 0; base 100, per-level 20 and level 3 give 160.
            Data.self._savePlayers[i].Hp = LPlayerUtils.GetInt("Player" + i.ToString() + "Hp", i == 0 ? Data.self.PlayerPropertys[i].BaseHp
                + Data.self.PlayerPropertys[i].HpAddWithLevel * GetLevel(RoleType.T_Tank, i) : 0);
            // MaxHp defaults to the Hp just read for role 0, so an unsaved role 0 starts at full
            // health.
            Data.self._savePlayers[i].MaxHp = LPlayerUtils.GetInt("Player" + i.ToString() + "MaxHp", i == 0 ? Data.self._savePlayers[i].Hp : 0);
            Data.self._savePlayers[i].beTry = LPlayerUtils.GetInt("Player" + i.ToString() + "beTry", 0);

            //设为默认解锁的生命值
            if (LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Tank, i)).Count == 0)
            {
                InitRoleHp(RoleType.T_Tank, i);
            }
        }
        //跟随飞机属性
        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            // Followers use the same default rule with FollowCPropertys and T_Plane levels.
            Data.self._saveFollowC[i].Hp = LPlayerUtils.GetInt("FollowC" + i.ToString() + "Hp", i == 0 ? Data.self.FollowCPropertys[i].BaseHp
                + Data.self.FollowCPropertys[i].HpAddWithLevel * GetLevel(RoleType.T_Plane, i) : 0);
            Data.self._saveFollowC[i].MaxHp = LPlayerUtils.GetInt("FollowC" + i.ToString() + "MaxHp", i == 0 ? Data.self._saveFollowC[i].Hp : 0);

            //设为默认解锁的生命值
            if (LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Plane, i)).Count == 0)
            {
                InitRoleHp(RoleType.T_Plane, i);
            }
        }
    }
    static void InitRoleHp(RoleType roleType, int roleI)
    {
        Data.PlayerProperty playerProperty =
            roleType == RoleType.T_Tank ? Data.self.PlayerPropertys[roleI] : Data.self.FollowCPropertys[roleI];
        Data.SavePlayer _savePlayer =
            roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
        // Adds one level's worth of per-level hp; base 100 and per-level 20 give 120 for both
        // MaxHp and Hp.
        _savePlayer.MaxHp = playerProperty.BaseHp + playerProperty.HpAddWithLevel;
        _savePlayer.Hp = _savePlayer.MaxHp;
    }
    /// <summary>
    /// 存储飞机属性
    /// </summary>
    public static void SaveRoleProperty()
    {
        //玩家飞机属性
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            LPlayerUtils.Save("Player" + i.ToString() + "Hp", Data.self._savePlayers[i].Hp);
            LPlayerUtils.Save("Player" + i.ToString() + "MaxHp", Data.self._savePlayers[i].MaxHp);
            // beTry is saved only for player roles; follower records have no beTry key.
            LPlayerUtils.Save("Player" + i.ToString() + "beTry", Data.self._savePlayers[i].beTry);

        }
        //跟随飞机属性
        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            LPlayerUtils.Save("FollowC" + i.ToString() + "Hp", Data.self._saveFollowC[i].Hp);
            LPlayerUtils.Save("FollowC" + i.ToString() + "MaxHp", Data.self._saveFollowC[i].MaxHp);
        }
    }
    /// <summary>
    /// 清除飞机属性
    /// </summary>
    static void ClearRoleProperty()
    {
        //玩家飞机属性
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            // Uses the same formula as the read defaults, but for every index, not just index 0;
            // nothing is written to storage here.
            Data.self._savePlayers[i].Hp = Data.self.PlayerPropertys[i].BaseHp
                + Data.self.PlayerPropertys[i].HpAddWithLevel * GetLevel(RoleType.T_Tank, i);
            Data.self._savePlayers[i].MaxHp = Data.self._savePlayers[i].Hp;
        }
        //跟随飞机属性
        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            Data.self._saveFollowC[i].Hp = Data.self.FollowCPropertys[i].BaseHp
                + Data.self.FollowCPropertys[i].HpAddWithLevel * GetLevel(RoleType.T_Plane, i);
            Data.self._saveFollowC[i].MaxHp = Data.self._saveFollowC[i].Hp;
        }
    }
}
