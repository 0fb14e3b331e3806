/*
 * Runs the goal panel shown before a normal chapter starts. openPanel shows the chapter number,
 * goal and suggested role, hides the role, buy, start and exit pieces, and starts a staged reveal.
 * Update then shows those pieces one at a time as the Animator clip passes set points. While
 * enabled, the panel keeps a back handler on UiMgr.PanelAction and a depth entry on UiDepth.
 * BtnStart either opens a repair panel or closes this panel and the chapter select panel and loads
 * the level.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/*
 * 关卡界面
 */

public class PanelLevelGoal : MonoBehaviour
{
    public static PanelLevelGoal self;
    public const string panelName = "Panellevelgoal";
    [CNName("显示当前第几关UI", false)]
    public Text chanpterNumTX;
    [NonSerialized]
    public bool isClick;

    public GoalPush goalPush;
    public LevelTarget levelTarget;
    public Animator initAni;
    /// <summary>
    /// Set by openPanel and cleared once the clip ends with every step done; Update does nothing
    /// while it is false.
    /// </summary>
    private bool beInitAni;
    public Transform selectRoleTF;
    public float selectRoleAniAppearTM;
    public Transform rolesTF;
    public Transform roleShadowTF;
    public float rolesAniAppearTM;
    public Transform roleBuyBtnTF;
    public float roleBuyBtnAniAppearTM;
    public Transform btnStartTF;
    public Transform btnExitTF;
    public float btnStartAniAppearTM;

    private int chapterId=0;
    /// <summary>
    /// Reveal step: 0 waits one frame, 1 shows the roles, 2 the buy button, 3 start and exit, and 4
    /// means done.
    /// </summary>
    private int initAniIndex = 0;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) return false;
        return true;
    }

    //直接设置为活跃显示面板，用于外部脚本调用
    public static void OpenPanel(int chapterI)
    {
        // self is assigned only here, so the panel must be registered with UiMgr under panelName;
        // otherwise self stays null.
        if(self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if(panel)
            {
                self = panel.GetComponent<PanelLevelGoal>();
            }
        }
        self.openPanel(chapterI);
    }

    private void OnEnable()
    {
        // OnDisable removes the last entry rather than this handler, so panels must close in
        // reverse order of opening for each to remove its own.
        UiMgr.self.PanelAction.Add(() => {
            if(isClick) BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    private void Update()
    {
        if(beInitAni)
        {
            // Thresholds are compared with normalizedTime on layer 0, where 1 is one full play of
            // the clip. With rolesAniAppearTM 0.4, the roles grow from scale 0.1 to 1 over 0.2 s
            // once 40% of the clip has played.
            AnimatorStateInfo ainfo = initAni.GetCurrentAnimatorStateInfo(0);
            switch(initAniIndex)
            {
                case 0:
                    initAniIndex++;
                    break;
                case 1:
                    if(ainfo.normalizedTime>=rolesAniAppearTM)
                    {
                        goalPush.gameObject.SetActive(true);
                        rolesTF.gameObject.SetActive(true);
                        rolesTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        rolesTF.DOScale(1, 0.2f).OnComplete(() =>
                        {
                            roleShadowTF.gameObject.SetActive(true);
                        });
                        initAniIndex++;
                        goalPush.showPushDetails();
                    }
                    break;
                case 2:
                    if (ainfo.normalizedTime >= roleBuyBtnAniAppearTM)
                    {
                        roleBuyBtnTF.gameObject.SetActive(true);                        
                        roleBuyBtnTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        roleBuyBtnTF.DOScale(1, 0.2f);
                        initAniIndex++;
                    }
                    break;
                case 3:
                    if (ainfo.normalizedTime >= btnStartAniAppearTM)
                    {
                        btnStartTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        btnStartTF.DOScale(1, 0.15f).OnComplete(() =>
                        {
                            // A pass index of -1 means no chapter has been passed, so on the first
                            // run the tutorial finger points at the start button.
                            if(GameDataSave.GetPassChapterI()+1==0) //首场新手引导
                            {
                                PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_RightDown);
                            }
                            isClick = true;
                        });
                        
                        btnStartTF.gameObject.SetActive(true);
                        btnExitTF.gameObject.SetActive(true);
                        initAniIndex++;
                    }
                    break;
            }

            // Once the clip reaches 1 and every step has run, Update stops checking.
            if(ainfo.normalizedTime>=1 && initAniIndex>3)
            {
                beInitAni = false;
            }
        }
    }

    //当前界面开启所要做的事  id:第几张地图
    public void openPanel(int id)
    {
        // The panel is activated first so that OnEnable registers the back handler and depth
        // before the pieces are reset.
        gameObject.SetActive(true);
        
        chapterId = id;
        showLevelGoal();

        isClick = false;
        beInitAni = true;
        goalPush.gameObject.SetActive(false);
        rolesTF.gameObject.SetActive(false);
        roleShadowTF.gameObject.SetActive(false);
        roleBuyBtnTF.gameObject.SetActive(false);
        btnStartTF.gameObject.SetActive(false);
        btnExitTF.gameObject.SetActive(false);
        initAniIndex = 0;
    }

    //当前界面退出所要做的事
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    //返回按钮——退出当前界面
    public void BtnBack()
    {
        Logment.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        exitPanel();
    }
    
    //开始游戏按钮回调
    public void BtnStart(bool showRepairTank, bool showRepairPlane)
    {
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
        // The tank is checked before the plane. A dead role opens repair only when its flag is
        // true; otherwise the start goes ahead.
        if (Data.self._savePlayers[Data.self.curPlayerI].Hp <= 0 && showRepairTank)//设置参数显示正确
        {
            Logment.GetInstance.SendPageLog(false, "开始", "角色被动修复界面");
            PanelGameRepair.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
        }
        else if (Data.self._saveFollowC[Data.self.curFollowCI].Hp <= 0 && showRepairPlane)//设置参数显示正确
        {
            Logment.GetInstance.SendPageLog(false, "开始", "角色被动修复界面");
            PanelGameRepair.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
        }
        else
        {
            Logment.GetInstance.SendPageLog(false, "开始", "游戏界面");
            exitPanel();
            PanelSelectChapter.self.exitPanel();
            Data.self.endlessMode = false;
            // Loads Data.self.selectChapterI; chapterId only feeds the number label.
            ChapterMgr.self.loadGameLevel(Data.self.selectChapterI);
        }
    }
    #region 外部属性设置
    public void showLevelGoal()
    {
        // chapterId is zero-based, so id 0 shows "1".
        chanpterNumTX.text = (chapterId + 1).ToString();
        levelTarget.showDetials();
        goalPush.showPushDetails();
    }
    #endregion
}
