/*
 * Drives the main menu: finding or creating its single instance, a one-time popup flow after the
 * intro animation, a repeating start-button animation, and the button handlers. OpenPanel reuses
 * self, then looks for a PanelMainMenu child on the UI canvas, and instantiates the Resources
 * prefab only if both fail. Opening pushes an exit action onto UiMgr.PanelAction. Exiting pops one
 * and moves the panel 1000 units right instead of deactivating it. Update does nothing until
 * initAni.initAniOver is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主菜单
/// </summary>
public class PanelMainMenu : MonoBehaviour
{
    /// <summary>
    /// 主菜单
    /// </summary>
    public static PanelMainMenu self;

    /// <summary>
    /// 开始动画
    /// </summary>
    public Transform startAniTF;

    /// <summary>
    /// id
    /// </summary>
    public Text ID;

    /// <summary>
    /// 未读邮件数量
    /// </summary>
    public Transform emailNumTF;

    /// <summary>
    /// 未读邮件数量
    /// </summary>
    public Text emailnum;

    /// <summary>
    /// CDkey
    /// </summary>
    [CNName("CDK界面")]
    public CDKeyPanel cdKeyPanel;

    /// <summary>
    /// 主菜单的初始动画GameObject
    /// </summary>
    public MainMenuInitAni initAni;

    /// <summary>
    /// 360按钮
    /// </summary>
    public Transform btn360TF;

    /// <summary>
    /// 360按钮图
    /// </summary>
    public Texture sprite360;

    /// <summary>
    /// 安智按钮图
    /// </summary>
    public Texture spriteAnZhi;

    /// <summary>
    /// 抽奖按钮
    /// </summary>
    public GameObject btnLottery;

    /// <summary>
    /// Set once in Update, so the popup flow runs only on the first frame after the intro ends.
    /// </summary>
    bool checkLogin;               //检查登录状态

    [System.NonSerialized]
    public bool canClick;

    /// <summary>
    /// 面板是否激活
    /// </summary>
    public static bool bePanelActive()
    {
        // Checks only activeSelf, so a panel moved aside by exitPanel still counts as active.
        if (self == null || !self.gameObject.activeSelf) return false;
        return true;
    }
    /// <summary>
    /// 打开面板
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform tran = UiMgr.self.uiCanvas.transform.Find("PanelMainMenu");
            if (tran)
                self = tran.GetComponent<PanelMainMenu>();
        }
        if (self == null)
        {
            // The new instance's Awake sets self, so later calls take the else path.
            GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("PanelMainMenu")) as GameObject;
            obj.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            obj.transform.GetComponent<PanelMainMenu>().openPanel();
        }
        else
            self.openPanel();
    }
    /// <summary>
    /// 初始位置
    /// </summary>
    Vector3 initPos;
    private void Awake()
    {
        // Saved so openPanel can move the panel back after exitPanel shifts it.
        initPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        self = this;
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        AldeniaManager.GetInstance.SetMailCountListener();//注册邮件数量回调函数
        AldeniaManager.GetInstance.ShowServerControl();

        btnLottery.SetActive(false);
    }

    void Start()
    {
        //读取数据
        GameDataSave.ReadGameData();

        if (AldeniaManager.GetInstance.GetIsHaveInternet())
        {
            Payment.GetInstance.InitOperator(true);
        }

        AldeniaManager.GetInstance.initPusePaymentData();

        // The extra login button appears only for these two channels, and only while
        // Data.self.beLogin360 is false; its texture is chosen by channel.
        if (LBaseData.gameChannel == LGameChannel.WellazoNorthChina || LBaseData.gameChannel == LGameChannel.AnZhi)
        {
            if (!Data.self.beLogin360)
            {
                btn360TF.gameObject.SetActive(true);
                btn360TF.GetComponent<RawImage>().texture = LBaseData.gameChannel == LGameChannel.WellazoNorthChina ? sprite360 : spriteAnZhi;
            }
            else
            {
                btn360TF.gameObject.SetActive(false);
            }
        }
        else
        {
            btn360TF.gameObject.SetActive(false);
        }

        StepLoggerManager.Instance.SendStep(4);
    }

    void OnEnable()
    {

    }

    //是否显示开始按钮图动画
    bool beShowStartAni = false;
    void Update()
    {
        if (!checkLogin && initAni.initAniOver)
        {
            checkLogin = true;

            // Without internet, or with the test flag, the online reward panel opens; otherwise
            // the seven-day login shows, and PanelBanHao opens if showSevenLogin returns false.
            if (!AldeniaManager.GetInstance.GetIsHaveInternet() || InitSet.self.isTestOnlineReward)
            {
                //没有网络直接弹出登录奖励界面，显示在线奖励
                PanelOnlineReward.OpenPanel();
            }
            else
            {
                if (!PanelSevenLogin.showSevenLogin())
                {
                    PanelBanHao.OpenPanel();
                }
            }

            showAdPage();

            StepLoggerManager.Instance.SendStep(5);
        }


        // Runs every frame; beShowStartAni stops a new cycle from starting while one is running.
        if (initAni.initAniOver)
        {
            showStartAni();
        }
    }

    /// <summary>
    /// 是否应该显示开始动画
    /// </summary>
    private void showStartAni()
    {
        if (beShowStartAni) return; //2秒内已经播放一次开始动画则返回

        // Cycle: shown at t=0, hidden at t=2 s, flag cleared at t=4 s, and the next Update starts
        // it again.
        beShowStartAni = true;
        startAniTF.gameObject.SetActive(true);
        StartCoroutine(showStartAniDelay());
    }
    /// <summary>
    /// 播放开始动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator showStartAniDelay()
    {
        yield return new WaitForSeconds(2f);
        startAniTF.gameObject.SetActive(false);
        StartCoroutine(canShowStartAni());
    }
    /// <summary>
    /// 是否可以再播放开始动画
    /// </summary>
    private IEnumerator canShowStartAni()
    {
        yield return new WaitForSeconds(2f);
        beShowStartAni = false;
    }

    #region 其它按钮
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void BtnExit()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        Payment.GetInstance.ExitGame();
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void openPanel()
    {
        // Reactivates the panel if needed and restores initPos, undoing exitPanel's offset.
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        transform.position = new Vector3(initPos.x, initPos.y, initPos.z);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_logo);
        initMainMenu();
    }
    /// <summary>
    /// 退出界面
    /// </summary>
    public void exitPanel()
    {
        // Shifting 1000 units on X moves the panel aside while it stays active, so Update keeps
        // running. The popped entry is the one initMainMenu pushed only if nothing else was pushed
        // after it.
        transform.position = new Vector3(initPos.x + 1000, initPos.y, initPos.z);
        if (UiMgr.self.PanelAction.Count >= 1) UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void initMainMenu()
    {
        // Each openPanel pushes another exit action, and exitPanel pops one, so opens and exits
        // must come in pairs.
        UiMgr.self.PanelAction.Add(() => { BtnExit(); });
        ID.text = "玩家编号：" + AldeniaManager.GetInstance.GetUID();
        emailNumTF.gameObject.SetActive(false);
        // Clearing the flag lets the start animation begin again straight away.
        beShowStartAni = false;
    }

    /// <summary>
    /// 显示邮件数量
    /// </summary>
    /// <param name="count"></param>
    public void showEmailNum(int count)
    {
        // A count of zero or less hides the badge.
        if (count > 0)
        {
            emailnum.text = count.ToString();
            emailNumTF.gameObject.SetActive(true);
        }
        else
        {
            emailNumTF.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示广告页面
    /// </summary>
    public void showAdPage()
    {
        AldeniaManager.GetInstance.GetAdPage();
    }
    #endregion

    #region 按钮点击
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void BtnStart()
    {
        // Exits first, so the menu's back action is popped before the tank selection panel opens.
        exitPanel();
        PanelSelectTank.OpenPanel(false, false, false, false);
        Logment.GetInstance.SendPageLog(false, "开始按钮", "熊大坦克选择界面");
    }
    /// <summary>
    /// 设置界面
    /// </summary>
    public void BtnOption()
    {
        //设置界面显示
        PanelGameOption.OpenPanel();
    }
    /// <summary>
    /// 登录界面
    /// </summary>
    public void BtnLogin()
    {
        PanelSevenLogin.OpenPanel();
    }
    /// <summary>
    /// 活动界面
    /// </summary>
    public void BtnActivity()
    {
        AldeniaManager.GetInstance.ShowActivityPage();
    }
    /// <summary>
    /// 客服
    /// </summary>
    public void BtnService()
    {
        AldeniaManager.GetInstance.OpenKefu();
    }
    /// <summary>
    /// 领CD
    /// </summary>
    public void BtnCDKey()
    {
        // With beCheckCD, the configured cdKey is redeemed directly; otherwise the manual entry
        // panel opens.
        if (InitSet.self.beCheckCD)
        {
            AldeniaManager.GetInstance.giveUserReward(InitSet.self.cdKey);
        }
        else
        {
            cdKeyPanel.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 邮件界面
    /// </summary>
    public void BtnEmail()
    {
        AldeniaManager.GetInstance.ShowMailAbout();
    }



    #endregion
}
