/*
 * Runs the endless-mode treasure sequence as a state machine in Update, driven by
 * openTreasureIndex. Stage 0 shows the box until showTreasureTM elapses, and stage 1 waits for the
 * OpenBox animation to end. After that, either a role reward (4) or item rewards (3) take over and
 * Update goes idle. OnEnable resets the stage and locks buttons and player movement, and ExitPanel
 * releases them and asks TaskShow for the next role tip. Item rewards go to the inventory at once,
 * coroutines stagger their display, and the panel closes after showRewardTM.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class PanelEndLessGetTreasure : MonoBehaviour
{
    public const string panelName = "PanelEndLessGetTreasure";
    /// <summary>
    /// The instance is found through UiMgr on the first OpenPanel and reused afterwards.
    /// bePanelActive treats null as closed.
    /// </summary>
    public static PanelEndLessGetTreasure self;

    /// <summary>
    /// 宝箱获取类型
    /// </summary>
    [CNName("展示宝箱")]
    public GameObject GetTreasureTF;

    /// <summary>
    /// 宝箱获取奖励类型
    /// </summary>
    [CNName("展示奖励")]
    public GameObject GetRewardTF;

    /// <summary>
    /// 宝箱获取角色类型
    /// </summary>
    [CNName("展示奖励角色")]
    public GameObject GetRoleTF;

    /// <summary>
    /// 宝箱动画
    /// </summary>
    [CNName("宝箱动画")]
    public Animator showTreasureAni;

    /// <summary>
    /// 宝箱展示时间
    /// </summary>
    [CNName("宝箱展示时间")]
    public float showTreasureTM;
    public GameObject treasureOpen;   // 宝箱动画
    public float delayTreasureOpen;    // 拖延动画时间

    public GameObject[] getRewardAni;   // 获取材料动画
    public Animator[] rewardAnis;
    public Image[] rewardIMG;
    public Text[] rewardNumTX;
    public float getRewardDelay;
    public float showRewardTM;


    public ShowTanks showTanks;
    public ShowPlanes showPlane;
    public Image RewardRoleIMG;
    public Sprite[] RewardRoleSPRs;

    public EndLessRewardSuiPian[] rewardSuiPians;
    public List<EndLessRewardDiamond> rewardDiamonds;

    /// <summary>
    /// Holds the stage: 0 showing the box, 1 opening, 3 showing items, 4 showing the role. Any
    /// value other than 0 and 1 leaves Update doing nothing.
    /// </summary>
    private int openTreasureIndex = 0;
    /// <summary>
    /// Has two uses: elapsed seconds during stage 0, then an absolute Tool.time deadline for
    /// treasureOpen during stage 1.
    /// </summary>
    private float showTM = 0f;
    /// our roles
    Role mRole = new Role();


    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform _panelTran = UiMgr.self.GetPanel(panelName);
            if (_panelTran)
            {
                self = _panelTran.GetComponent<PanelEndLessGetTreasure>();
            }
        }
        self.gameObject.SetActive(true);
    }


    private void OnEnable()
    {
        // ExitPanel clears this shared flag again.
        Data.self.beBtnDisable = true;
        showTM = 0f;
        openTreasureIndex = 0;
        // Restarts ShowBox from normalized time 0 on every enable, so a reused panel does not
        // resume a half-played animation.
        showTreasureAni.Play("ShowBox", -1, 0);
        GetTreasureTF.SetActive(true);
        GetRewardTF.SetActive(false);
        GetRoleTF.SetActive(false);

        treasureOpen.SetActive(false);

        Player.self.IsDisControl = true;

        // 打开宝箱，禁止玩家操控角色
        Player.self.SetState(Player.StateEnum.Move, false);
        Player.self.SetControlMove(false, false);

        // The background track is switched only after a boss wave. getRewardDiamond likewise pays
        // only on boss waves.
        if (Data.self.beEndLessBoss)
        {
            SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.gameBgAudio);
        }
    }

    /// <summary>
    /// Inspector row for one fragment type. GetSuiPianReward pays rewardSuiPianId on matching
    /// waves, with a count that grows one step at a time up to MaxLV.
    /// </summary>
    [System.Serializable]
    public class EndLessRewardSuiPian
    {
        [CNName("碎片类型")]
        public ItemEnum rewardSuiPianId;
        [CNName("基础获得站")]
        public int endLessWaveBase;
        [CNName("站间隔数")]
        public int endLessWaveAdd;
        [CNName("最大幅度")]
        public int MaxLV;

        [CNName("获得碎片基数")]
        public int GetSuiPianBase;
    }

    /// <summary>
    /// Inspector row for diamonds. waveTime is a boss-wave count to match, or -1 for every boss
    /// wave. rewardNum is paid on the first claim for that count, and on a percent roll after that.
    /// </summary>
    [System.Serializable]
    public class EndLessRewardDiamond
    {
        [CNName("次数")]
        public int waveTime;
        [CNName("奖励数")]
        public int rewardNum;
        [CNName("概率")]
        public int percent;
    }


    /// <summary>
    /// Both the item path and the role path end here.
    /// </summary>
    public void ExitPanel()
    {
        gameObject.SetActive(false);
        Data.self.beBtnDisable = false;
        // 面板完成后，玩家恢复操控权限
        Player.self.IsDisControl = false;

        //显示奖励人物的解锁提示...
        GamePanel.self.taskShow.ShowTipRewardRole();
    }


    void Update()
    {
        switch (openTreasureIndex)
        {
            case 0:
                // Time accumulates until showTreasureTM is reached, then the box opens by itself.
                showTM += Tool.deltaTime;
                if (showTM >= showTreasureTM)
                {
                    // showTM is turned into an absolute deadline before stage 1. With Tool.time 50
                    // and delayTreasureOpen 0.3, treasureOpen appears once Tool.time passes 50.3.
                    showTM = Tool.time + delayTreasureOpen;
                    BtnOpenTreasure();
                }
                break;
            case 1:
                // 防止Ani先跑
                AnimatorStateInfo _info = showTreasureAni.GetCurrentAnimatorStateInfo(0);
                // Play takes effect on the animator's next update, so the state can still be
                // ShowBox for a frame. Returning here keeps ShowBox's finished normalizedTime from
                // ending stage 1 early.
                if (!_info.IsName("OpenBox"))
                    return;

                // 延迟时间到后宝箱打开
                if (showTM < Tool.time && !treasureOpen.activeSelf)
                {
                    treasureOpen.SetActive(true);
                }
                // 开宝箱完成
                if (_info.normalizedTime >= 1.0f)
                {
                    if (!OpenRewardRole()) {
                        OpenGetReward();
                    }
                }
                break;
            default:
                break;
        }
    }
    IEnumerator DelayOpenTreasure()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(showTreasureTM));
        BtnOpenTreasure();

    }

    /// <summary>
    /// 打开宝箱
    /// </summary>
    public void BtnOpenTreasure()
    {
        // This guard lets both the timer and a button call the method, but only the first call
        // from stage 0 plays OpenBox.
        if (openTreasureIndex != 0) return;

        openTreasureIndex = 1;
        showTreasureAni.Play("OpenBox", -1, 0);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TreasureOpen);
    }

    /// <summary>
    /// 动态添加奖励
    /// </summary>
    void OpenGetReward()
    {
        openTreasureIndex = 3;
        GetTreasureTF.SetActive(false);
        GetRewardTF.SetActive(true);

        float _getRewardTime = 0;
        // Slot 0 is coins, slot 1 fragments, and every later slot diamonds. The rewardAnis,
        // rewardIMG, rewardNumTX and endLessRewardItemData arrays are indexed alongside
        // getRewardAni, so they need at least as many entries.
        for (int i = 0; i < getRewardAni.Length; i++)
        {
            getRewardAni[i].gameObject.SetActive(false);
            rewardAnis[i].enabled = false;

            GameItemData _gameItemData = new GameItemData();

            if (i == 1)
            {
                _gameItemData = GetSuiPianReward();
            }
            else if (i == 0)
            {
                _gameItemData.itemEnum = ItemEnum.Coin;
                _gameItemData.itemNum = ChapterMgr.self.getChapterRewardCoins(EndLessModeMgr.Instance.waveNum);
                //特权加成奖励
                int AddAmout = 0;
                if(PanelVip.beBuyVip1){
                     AddAmout += 5;
                }
                if(PanelVip.beBuyVip2){
                     AddAmout += 10;
                }
                if(AddAmout != 0){
                    // The bonus is computed in integer arithmetic. 250 coins with both VIPs gives
                    // 250 * 15 / 100 = 37 extra, 287 in total.
                    _gameItemData.itemNum += _gameItemData.itemNum * AddAmout / 100;
                }
            }
            else
            {
                _gameItemData.itemEnum = ItemEnum.Diamond;
                // Each diamond slot calls getRewardDiamond, and every boss-wave call advances
                // Data.self.EndLessBossWave.
                _gameItemData.itemNum = getRewardDiamond(EndLessModeMgr.Instance.waveNum);
            }

            // Empty slots stay hidden and add no delay, so shown items are spaced without gaps.
            // With getRewardDelay 0.5 and only coins and diamonds shown, they appear at 0.5 and
            // 1.0.
            if (_gameItemData.itemNum == 0){
                getRewardAni[i].gameObject.SetActive(false);
                continue;
            }
            rewardIMG[i].sprite = Constant.getItemImg((int)_gameItemData.itemEnum);
            rewardNumTX[i].text = "X" + _gameItemData.itemNum;
            // The item is granted here, before it is displayed. The coroutine only animates it.
            LItemManager.Instance.AddItem((int)_gameItemData.itemEnum, _gameItemData.itemNum);

            _getRewardTime += getRewardDelay;
            Data.self.endLessRewardItemData[i] += _gameItemData.itemNum;
            StartCoroutine(SHowRewardItem(i, _getRewardTime));
        }

        // This timer runs alongside the item coroutines, so the panel closes after showRewardTM
        // even if an item's delay is longer.
        StartCoroutine(ShowRewardDelay());
    }

    IEnumerator SHowRewardItem(int index, float delay)
    {
        getRewardAni[index].gameObject.SetActive(true);
        // The item is active but scaled to 0.01 while it waits. It grows to full size, with its
        // animator enabled, when its delay ends.
        getRewardAni[index].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
        rewardAnis[index].enabled = true;
        getRewardAni[index].gameObject.SetActive(true);
        getRewardAni[index].transform.localScale = new Vector3(1f, 1f, 1f);
    }

    IEnumerator ShowRewardDelay()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(showRewardTM));
        ExitPanel();
    }

    /// <summary>
    /// 获取碎片奖励 
    /// </summary>
    /// <returns>The sui pian reward.</returns>
    GameItemData GetSuiPianReward()
    {
        GameItemData mData = new GameItemData();
        int _wave = EndLessModeMgr.Instance.waveNum;
        // A later matching row overwrites an earlier one, so the last match wins. With no match,
        // mData is returned as constructed.
        for (int i = 0; i < rewardSuiPians.Length; i++)
        {
            int _nums = _wave - rewardSuiPians[i].endLessWaveBase;
            // A fragment type pays out only when the wave is base, base+4, base+8 and so on;
            // endLessWaveAdd is not read. Waves before base pay nothing.
            if (_nums >= 0 && _nums % 4 == 0)
            {
                // Counts the steps from the base wave, starting at 1, capped at MaxLV.
                int _lv = _nums / 4 + 1;
                if (_lv > rewardSuiPians[i].MaxLV) _lv = rewardSuiPians[i].MaxLV;
                mData.itemEnum = rewardSuiPians[i].rewardSuiPianId;
                // Unity's int Random.Range excludes the maximum, so this always yields
                // GetSuiPianBase + _lv - 1. With base 3 and wave endLessWaveBase + 8, _lv is 3 and
                // the count is 5 if MaxLV allows.
                mData.itemNum = Random.Range(rewardSuiPians[i].GetSuiPianBase + _lv - 1, rewardSuiPians[i].GetSuiPianBase + _lv);
            }
        }
        return mData;
    }

    //一次性以及概率性去获取钻石的类型
    int getRewardDiamond(int bossWave)
    {
        //此处做只针对boss的特殊判断
        if (!Data.self.beEndLessBoss)
        {
            // Non-boss waves pay no diamonds and leave the boss counter untouched.
            return 0;
        }

        //boss波数加1
        Data.self.EndLessBossWave++;

        //判断该波是会是一次性还是概率性的有可能性获取1个钻石
        for (int i = 0; i < rewardDiamonds.Count; i++)
        {
            //首先次数匹配
            if (Data.self.EndLessBossWave == rewardDiamonds[i].waveTime ||
                 rewardDiamonds[i].waveTime == -1)
            {
                //如果是一次性的判断本次有没有获得过
                if (!PlayerPrefs.HasKey("EndLessRewardDiamond" + Data.self.EndLessBossWave))
                {
                    // The key is per boss-wave count, not per row. The first matching row claims
                    // it, and later rows or calls for that count fall through to the roll.
                    PlayerPrefs.SetString("EndLessRewardDiamond" + Data.self.EndLessBossWave, "1");
                    return rewardDiamonds[i].rewardNum;
                }
                else
                {
                    //概率获得钻石
                    int Percent = UnityEngine.Random.Range(1, 100);
                    // Int Range(1, 100) yields 1 to 99, so a percent of 30 passes on 1 to 29, a 29
                    // in 99 chance. A failed roll moves on to the next matching row.
                    if (Percent < rewardDiamonds[i].percent)
                    {
                        return rewardDiamonds[i].rewardNum;
                    }
                }
            }
        }
        //0是没有一次性没有获取到钻石
        return 0;
    }





    // ---- Roles
    // ---- Rewards for some level [10 20]
    // ----

    // get reward roles with level up
    bool OpenRewardRole()
    {
        // Reset so that a wave with no due role returns false.
        mRole.roleI = -1;
        // Plane 1 is due at wave 10 and tank 3 at wave 20, each only while not yet owned.
        // TipRewardRole counts down to these same waves.
        if (EndLessModeMgr.Instance.waveNum == 10 && !GameDataSave.BeHas(RoleType.T_Plane, 1))
        {
            mRole.roleType = RoleType.T_Plane;
            mRole.roleI = 1;
        }
        else if (EndLessModeMgr.Instance.waveNum == 20 && !GameDataSave.BeHas(RoleType.T_Tank, 3))
        {
            mRole.roleType = RoleType.T_Tank;
            mRole.roleI = 3;
        }

        if (mRole.roleI == -1)
        {
            return false;
        }

        // In stage 4 no item rewards are given. The panel stays open until GetRewardRole runs.
        openTreasureIndex = 4;
        GetTreasureTF.SetActive(false);
        GetRoleTF.SetActive(true);

        showTanks.gameObject.SetActive(false);
        showPlane.gameObject.SetActive(false);
        if (mRole.roleType == RoleType.T_Tank)
        {
            showTanks.showTanks(mRole.roleI);
            showTanks.gameObject.SetActive(true);

        }
        else
        {
            showPlane.showPlanes(mRole.roleI);
            showPlane.gameObject.SetActive(true);
        }
        // Sprite 0 is for tanks and sprite 1 for planes.
        RewardRoleIMG.sprite = RewardRoleSPRs[mRole.roleType == RoleType.T_Tank ? 0 : 1];

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
        return true;
    }

    public void GetRewardRole()
    {
        // The role is granted only here, then the panel closes the same way the item path does.
        GameDataSave.BuyRole(mRole.roleType, mRole.roleI);
        ExitPanel();
    }
}
