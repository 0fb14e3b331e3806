/*
 * Runs the goal panel for endless mode. It uses the same staged reveal as the normal goal panel,
 * timed against its own Animator. It shows only the suggested role, with no chapter number or
 * goal. OpenPanel finds the panel through UiMgr on first use. While the panel is enabled, it keeps
 * a back handler on UiMgr.PanelAction and a depth entry on UiDepth. BtnStart checks repair, then
 * energy, and only then hands off to the start button's BtnEndless component.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/*
 * 关卡界面无尽模式
 */

public class PanelLevelGoalEndLess : MonoBehaviour
{
    public static PanelLevelGoalEndLess self;
    public const string panelName = "PanelEndLessGoal";
    [NonSerialized]
    public bool isClick;

    public GoalPush goalPush;
    public Animator initAni;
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

    /// <summary>
    /// 0 skips the first frame, 1 to 3 wait for their clip thresholds, and 4 ends the reveal.
    /// </summary>
    private int initAniIndex = 0;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) return false;
        return true;
    }

    //直接设置为活跃显示面板，用于外部脚本调用
    public static void OpenPanel()
    {
        // self is set only by this lookup, so calling OpenPanel before the panel is registered
        // under panelName leaves self null.
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelLevelGoalEndLess>();
            }
        }
        self.openPanel();
    }

    private void OnEnable()
    {
        // Paired with the RemoveAt in OnDisable, which drops the newest handler, so this panel
        // must close before any panel opened after it.
        UiMgr.self.PanelAction.Add(() => {
            if (isClick) BtnBack();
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
        if (beInitAni)
        {
            AnimatorStateInfo ainfo = initAni.GetCurrentAnimatorStateInfo(0);
            switch (initAniIndex)
            {
                case 0:
                    initAniIndex++;
                    break;
                case 1:
                    if (ainfo.normalizedTime >= rolesAniAppearTM)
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
                            // A pass index of 6 triggers the one-time endless tutorial that points
                            // at the start button.
                            if (GameDataSave.GetPassChapterI() + 1 == 7) //首次无尽模式新手引导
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

            // Ends the reveal once the clip has finished and every step has run.
            if (ainfo.normalizedTime >= 1 && initAniIndex > 3)
            {
                beInitAni = false;
            }
        }
    }

    //当前界面开启所要做的事
    public void openPanel()
    {
        gameObject.SetActive(true);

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
        exitPanel();
    }

    public void BtnStart(bool showRepairTank, bool showRepairPlane)//设置参数解决无尽问题
    {
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
        // The repair checks run before the energy check, so updateEnargy is never called when a
        // repair panel opens.
        if (Data.self._savePlayers[Data.self.curPlayerI].Hp <= 0 && showRepairTank)
        {
            PanelGameRepair.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
        }
        else if (Data.self._saveFollowC[Data.self.curFollowCI].Hp <= 0 && showRepairPlane)
        {
            PanelGameRepair.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
        }
        else if (!EnargyMgr.self.updateEnargy(1))
        {
            PanelHeartTips.OpenPanel();
        }
        else
        {
            // The start button must carry a BtnEndless component, which performs the actual
            // endless start.
            btnStartTF.GetComponent<BtnEndless>().btnWujin();
        }
    }
    #region 外部属性设置
    public void showLevelGoal()
    {
        goalPush.showPushDetails();
    }
    #endregion
}
