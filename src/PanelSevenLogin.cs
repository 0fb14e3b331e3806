/*
 * Runs the seven-day login reward panel and keeps its progress in static fields saved through
 * LPlayerUtils and PlayerPrefs. getSevelLoginData loads the progress and rolls the cycle over.
 * showSevenLogin opens the panel only when a reward is still due. After OnEnable's intro animation
 * ends, Update hands off once to LoginReward and LoginInAni and unlocks clicks. A claim grants the
 * day's item, or the day-seven tank in the first cycle, then saves, plays the claim animation and
 * closes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelSevenLogin : PanelBase
{
    public const string panelName = "PanelSevenLogin";

    public static PanelSevenLogin self;
    //打开与关闭界面
    public static void OpenPanel()
    {
        // The panel instance is looked up on first use; if GetPanel returns nothing, self stays
        // null.
        if (self == null)
        {
            Transform tf = UiMgr.self.GetPanel(panelName);
            if (tf)
            {
                self = tf.GetComponent<PanelSevenLogin>();
            }
        }
        self.openPanel();
    }
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    //参数
    public static int curRewardDayNum;
    /// <summary>
    /// This is the number of rewards claimed in the current cycle, 0 to 7; curRewardDayNum above
    /// holds the 1-based day shown as current.
    /// </summary>
    public static int saveGetLoginRewardNum;
    /// <summary>
    /// Day of year of the last claim; it is set to 0 when the cycle resets.
    /// </summary>
    public static int saveGetLoginRewardDay;
    /// <summary>
    /// Set when a finished cycle rolls over; after that, day seven gives its configured item
    /// instead of the tank.
    /// </summary>
    public static bool beGetFirstSevenDay;

    public LoginInAni loginInAni;
    /// <summary>
    /// Guards the one-time handoff in UpdateShowLoginAni; exitPanel clears it.
    /// </summary>
    bool beLoginInAni;

    public Button btnGet;
    public Button btnVipGet;
    public Button btnBack;

    public LoginReward loginReward;

    [Header("每日奖励")]
    public RewardDatas[] normalRewardDatas;

    [Header("赠送字样")]
    public GameObject[] giveRewardPic;

    /// <summary>
    /// Set at the start of each BtnReward call and cleared by the claim animation callback or by
    /// OnEnable; BtnVip ignores presses while it is set.
    /// </summary>
    bool isGetReward;
    public void Awake()
    {
        // The panel survives scene loads. It is placed under the UI canvas with worldPositionStays
        // false, so it keeps its local layout.
        DontDestroyOnLoad(gameObject);
        EventTriggerListener.Get(btnGet.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVipGet.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        transform.SetParent(UiMgr.self.uiCanvas.transform, false);

        ShowGivePic();
    }
    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // Adds a back handler to UiMgr.PanelAction. OnDisable removes the last entry, which
        // assumes this panel's handler is still the most recent one.
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });
        // Clicks stay blocked until the intro animation reports completion and UpdateShowLoginAni
        // runs.
        beInAniOver = false;
        canClick = false;
        isGetReward = false;
        if (panelInAni != null)
        {
            panelInAni.SetInAni(() =>
            {
                beInAniOver = true;
            });
        }
        else
        {
            beInAniOver = true;
        }
    }
    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }
    public void openPanel()
    {
        gameObject.SetActive(true);
        showLoginReward();
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);
        // Hides the buttons and overlays and clears the handoff flags so the next opening replays
        // them. It then offers the gift box to non-VIP users and opens PanelBanHao.
        loginInAni.hideTransform();
        beInAniOver = false;
        beLoginInAni = false;
        loginReward.selectGetTF.gameObject.SetActive(false);
        loginReward.getGouTF.gameObject.SetActive(false);
        ShowPushPayment();
        PanelBanHao.OpenPanel();
    }

    private void Update()
    {
        UpdateShowLoginAni();
    }
    void UpdateShowLoginAni()
    {
        // Runs once per opening, on the first frame after the intro animation finishes.
        if (beInAniOver && !beLoginInAni)
        {
            loginReward.showLogin(saveGetLoginRewardNum);
            loginInAni.ShowBtnAni();
            beLoginInAni = true;
            canClick = true;
        }
    }

    void showLoginReward()
    {
        WDebug.WLog("当前天数：" + saveGetLoginRewardNum);
        loginReward.showLogin(saveGetLoginRewardNum);
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
            return;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnGet.gameObject)
        {
            BtnReward(false);
        } 
        else if (go == btnVipGet.gameObject)
        {
            BtnVip();
        }
    }
    public override void BtnBack()
    {
        exitPanel();
    }
    public void BtnReward(bool bedouble)
    {
        // The day counts as claimed when all seven rewards are taken or one was taken today. For
        // example, count 2, last day 150 and today 150 refuse the claim, while today 151 allows
        // it. Only VIP (doubled) claims show the refusal tip.
        isGetReward = true;
        //日期判断
        if (saveGetLoginRewardNum >= 7 || (saveGetLoginRewardDay == DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0))
        {
            if (bedouble)
            {
                UiMgr.self.panelShowTips.ShowWordTips("您已领取，请明日继续！");
            }
            return;
        }

        //第七日 白金罐子
        if (!beGetFirstSevenDay && saveGetLoginRewardNum == 6)
        {
            // In the first cycle, the seventh claim (index 6) grants tank 3 if it is not already
            // owned, instead of the configured item.
            if (!GameDataSave.BeHas(RoleType.T_Tank, 3))
            {
                GameDataSave.BuyRole(RoleType.T_Tank, 3);
            }
        }
        //声望经验
        else
        {
            // VIP claims double the configured amount; for example, 50 becomes 100.
            addRward(normalRewardDatas[saveGetLoginRewardNum].rewardType, normalRewardDatas[saveGetLoginRewardNum].rewardNums * (bedouble ? 2 : 1));
        }
        
        //save赠送数据
        saveGetLoginRewardNum++;
        // The day and the current day follow the incremented count and are saved together. A
        // reopen on the same day then sees the claim, and showSevenLogin stays closed.
        saveGetLoginRewardDay = DateTime.Now.DayOfYear;
        curRewardDayNum = saveGetLoginRewardNum;
        saveSevenLoginData();
        Data.self.SetSaveData(); 
        //刷新界面---刷新登陆奖励显示
        showLoginReward();
        // A plain claim switches to the already-claimed button. The animation then targets the
        // just-claimed cell (saveGetLoginRewardNum - 1), and 1.5 s later the callback clears
        // isGetReward and closes the panel.
        if (!bedouble)
        {
            loginInAni.btnGetAlready.gameObject.SetActive(true);
            loginInAni.btnReward.gameObject.SetActive(false);

        }
        //赠送ui动画表演
        loginReward.ShowGetReward(new Action(() =>
        {
            isGetReward = false;
            exitPanel();
        }), saveGetLoginRewardNum - 1);
    }
    void addRward(ItemEnum itemEnum, int num)
    {
        LItemManager.Instance.AddItem((int)itemEnum, num);
    }

    /// <summary>
    /// 只用作VIP通道领取
    /// </summary>
    public void BtnVip()
    {
        if (isGetReward)
        {
            WDebug.WLog("领取中请勿重复点击");
            return;
        }
        // VIP owners claim with the doubled amount; everyone else is sent to the VIP panel.
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            BtnReward(true);
            return;
        }
        PanelVip.OpenPanel(false);
    }

    //---静态方法
    public static bool showSevenLogin()
    {
        // This is the same due test as BtnReward; the method returns whether it opened the panel.
        if(saveGetLoginRewardNum >= 7 || (saveGetLoginRewardDay == DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0))
        {
            return false;
        }
        OpenPanel();
        return true;
    }
    //---数据存储方法
    public static void saveSevenLoginData()
    {
        LPlayerUtils.Save("saveGetLoginRewardNum", saveGetLoginRewardNum);
        LPlayerUtils.Save("saveGetLoginRewardDay", saveGetLoginRewardDay);
        // The first-cycle flag is stored directly in PlayerPrefs as "1" or "0", not through
        // LPlayerUtils.
        PlayerPrefs.SetString("beGetFirstSevenDay", beGetFirstSevenDay ? "1" : "0");
    }
    public static void getSevelLoginData()
    {
        saveGetLoginRewardNum = LPlayerUtils.GetInt("saveGetLoginRewardNum", 0);
        saveGetLoginRewardDay = LPlayerUtils.GetInt("saveGetLoginRewardDay", 0);
        // Any stored value other than "1", including a missing key, reads as false.
        beGetFirstSevenDay = PlayerPrefs.GetString("beGetFirstSevenDay") == "1" ? true : false;

        //恢复初始
        if (saveGetLoginRewardNum >= 7)
        {
            // Once all seven rewards are taken, the first load on a different day of year restarts
            // the cycle. It zeroes the count and day, sets the first-cycle flag and saves at once.
            if (saveGetLoginRewardDay != DateTime.Now.DayOfYear)
            {
                saveGetLoginRewardNum = 0;
                saveGetLoginRewardDay = 0;
                beGetFirstSevenDay = true;
                saveSevenLoginData();
            }
        }
        //记录现在是第几天刷新
        if (saveGetLoginRewardDay != DateTime.Now.DayOfYear)
        {
            // On a new day, the next unclaimed day is current (2 claimed gives day 3). On a day
            // already claimed, the last claimed day stays current (2 claimed gives day 2).
            // DayOfYear runs from 1 to 366, so a reset day of 0 never matches and a fresh cycle
            // gives day 1.
            curRewardDayNum = saveGetLoginRewardNum + 1;
        }
        else
        {
            curRewardDayNum = saveGetLoginRewardNum;
        }
    }
    public void ShowPushPayment()
    {
        // VIP owners are not offered the gift box when the panel closes.
        if(PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            return;
        }
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_LoginClose);
    }
    public void SetBtnGet()
    {
        // This only hides the claim button for VIP owners; nothing here shows it again.
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            btnGet.gameObject.SetActive(false);
        }
    }

    void ShowGivePic()
    {
        for (var i = 0; i < giveRewardPic.Length; i++)
        {
            // 如果是特殊渠道，就显示默认云支付模式，不然显示赠送字样的图片
            giveRewardPic[i].SetActive(!AldeniaManager.GetInstance.isCU_2000000);
        }
    }

    /// <summary>
    /// Serializable so the rows can be set in the inspector; row i is the reward for day i + 1.
    /// </summary>
    [Serializable]
    public class RewardDatas
    {
        public ItemEnum rewardType;
        public int rewardNums;
    }
}
