/*
 * Drives the tutorial overlay: a static entry point finds or creates the one panel under the UI
 * canvas, asks TeachMgr whether a step of the requested kind applies to the chapter, and if so
 * sets up the backdrop, dialog box, pointing finger, highlighted button and, as the step's config
 * asks, a pause, timer and sound. Taps, drags or a timer then reach SetEndTeach, which either
 * chains to the second part of a two-part step or hides the panel and resumes the game flow the
 * step was holding. The current teachEnum is the shared state: Teach_Null means nothing is
 * showing, and most handlers ignore calls for any other kind. Hiding records the step in TeachMgr,
 * returns a borrowed button to its parent and lifts the pause.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class PanelTeach : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, and also filled by OpenPanel when it finds the panel under the canvas.
    /// </summary>
    public static PanelTeach self;
    public Transform teachP;
    /// <summary>
    /// During a step the highlighted button is moved under this transform so it draws above the
    /// backdrop; setHideTeach moves it back.
    /// </summary>
    public Transform teachParent;
    /// <summary>
    /// Replaced in Awake by the Image on teachP, so the inspector value is not used; its color is
    /// set for each step.
    /// </summary>
    public Image teachBG;               // 教学底图背景
    // 角色对话框
    public Transform teachRole1TX;        // 对话框1
    public DoDialogAni teachDialog1;      // 对话内容1     
    public Transform teachRole2TX;        // 对话框2
    public DoDialogAni teachDialog2;      // 对话内容2
    public Transform teachDialogDaTF;     // 对话框1(暂时保留不知道要不要用)
    public Text teachWordDaTX;
    public Transform teachDialogErTF;     // 对话框2
    public Text teachWordErTX;
    public Transform btnTeackTF;          // 手指点击教学按钮
    [CNName("普通教学手指父类")]
    public Transform teachFingerTX;             // 教学手指点击界面
    [CNName("普通教学手指")]
    public RectTransform teachFinger;           // 教学手指
    [CNName("普通教学手指闪光")]
    public Transform teachLightTF;              // 教学手指闪光specialSax
    [CNName("飞行模式教学手指")]
    public Transform teachFingerFlyTF;          // 教学飞行模式手指

    [System.NonSerialized]
    public TeachEnum teachEnum;         // 教学类型
    /// <summary>
    /// While true, BtnTeach, SetDrag and SetEndDrag cannot end the step; cleared by the
    /// clickDelayTime coroutine, InitTeach and setHideTeach.
    /// </summary>
    bool beClickDelay;                  // 是否在教学时间后续


    /// <summary>
    /// Checks activeSelf, so an instance whose own GameObject is active counts as open even if a
    /// parent is inactive.
    /// </summary>
    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false without showing anything when the level was started directly. Otherwise it
    /// reuses the cached instance, then a child named "PanelTeach" under the canvas, and only then
    /// loads the prefab from Resources; the result is whether SetTeachEnum actually showed a step.
    /// </summary>
    public static bool OpenPanel(TeachEnum teachEnum, Transform teachBtn, int chapterI) {
        WDebug.WLog("打开教学界面");
        if (Data.self.isDirectStart) {      // 直接开始游戏关卡
            return false;
        }

        if (self == null) {
            Transform teachChild = UiMgr.self.uiCanvas.transform.Find("PanelTeach");
            if (teachChild) {
                self = teachChild.GetComponent<PanelTeach>();
            }
        }

        if (self == null) {
            GameObject loadObj = Instantiate(Resources.Load("PanelTeach")) as GameObject;
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            loadObj.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            return loadObj.transform.GetComponent<PanelTeach>().SetTeachEnum(teachEnum, chapterI, teachBtn);
        } else {
            return self.SetTeachEnum(teachEnum, chapterI, teachBtn);
        }
    }

    void Awake()
    {
        self = this;
        teachBG = teachP.GetComponent<Image>();
    }

    void OnEnable () {
        // Registered on enable and removed on disable, so these two calls stay paired with the
        // panel's active state.
        UiDepth.self.SetPanelDepthOrder(gameObject); // 开启面板深度排序
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder(); // 关闭面板深度排序
    }

    /// <summary>
    /// Hides all four dialog boxes and clears the click delay, then, if the game HUD is open,
    /// prepares it for the step: movement flags, skill buttons, the attack button. It also hides
    /// the flying finger and takes the finger back from any HUD parent.
    /// </summary>
    public void InitTeach(TeachEnum teachenum)
    {
        beClickDelay = false;
        teachRole1TX.gameObject.SetActive(false);
        teachRole2TX.gameObject.SetActive(false);
        teachDialogDaTF.gameObject.SetActive(false);
        teachDialogErTF.gameObject.SetActive(false);

        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetJoySticMove();
            if (teachenum == TeachEnum.Teach_Move)             //移动
            {
                GamePanel.self.beTeachMove = true;
            }
            else if (teachenum == TeachEnum.Teach_Tank1_Skill)                    //普通技能1
            {
                // A cooldown of 0 in slot 0 lets the taught skill be used at once.
                GamePanel.self.playerSkillIsInCD[0] = 0;
                GamePanel.self.playerSkillBtn[0].gameObject.SetActive(true);
                GamePanel.self.playerSkillBtn[1].gameObject.SetActive(true);
			}
            else if (teachenum == TeachEnum.Teach_Attack)                    //攻击
            {
                GamePanel.self.beTeachMove = false;
                GamePanel.self.attackBtn.gameObject.SetActive(true);
            }
            else if (teachenum == TeachEnum.Teach_FlyModelSkill)                    //飞机普通技能
            {
                GamePanel.self.followCFlyShillIsInCD[0] = 0;
                GamePanel.self.playerSkillBtn[2].gameObject.SetActive(true);
            }
            else if (teachenum == TeachEnum.龙神机甲变身)                    //飞机变换
            {
                GamePanel.self.playerSkillIsInCD[0] = 0;
                GamePanel.self.playerSkillBtn[0].gameObject.SetActive(true);
                GamePanel.self.playerSkillBtn[1].gameObject.SetActive(true);
            }
        }

        // 飞机移动教学
        teachFingerFlyTF.gameObject.SetActive(false);
        // With show false, the finger is only moved back under the panel if SetFreeTeach had lent
        // it to another parent.
        self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetFreeTeachClose();
        }
    }

    /// <summary>
    /// 设置教学进行
    /// </summary>
    /// <param name="teachEnum">教学的类型</param>
    /// <param name="chapterI">教学的界面，即教学的关卡</param>
    bool SetTeachEnum(TeachEnum teachEnum, int chapterI, Transform teachBtn)
    {
        if (CameraMgr.self&&CameraMgr.self.isSceneStart)                     //在场中直接开始游戏不进行教学判断
        {
            WDebug.WLogError("在场中直接开始游戏不进入教学判断");
            return false;
        }

        // TeachMgr is queried one higher than the caller's index: a chapterI of 0 is checked as 1.
        chapterI++;     // 添加新界面奖奖关卡增加1

        if (InitSet.self && InitSet.self.beCancleTeach)     // 关闭教学
        {
            if (teachEnum == TeachEnum.Teach_Move) {
                GamePanel.self.setStartTaskAni();       // 恢复游戏的进行
            }
            return false;
        }

        if (this.teachEnum != TeachEnum.Teach_Null && this.teachEnum != teachEnum)      // 关闭之前点击的教学
        {
            setHideTeach();
        }

        TeachControl teachControl = TeachMgr.self.CheckTeach(teachEnum, chapterI);
        if (teachControl != null) {
            // InitTeach takes the new kind as a parameter, so it runs before the field is updated.
            InitTeach(teachEnum);
            this.teachEnum = teachEnum;
            gameObject.SetActive(true);
            teachP.gameObject.SetActive(true);
            
            if (teachEnum == TeachEnum.Teach_FlyModelMove)
            {
                if (teachBG) {
                    // The flying-move step gets a fully transparent backdrop; every other step
                    // gets 80% black.
                    teachBG.color = new Color(0, 0, 0, 0);
                }
            } else {
                if (teachBG) {
                    teachBG.color = new Color(0, 0, 0, 0.8f);
                }
            }

            if (teachControl.beStopTime) {      // 停止游戏进行
                // The pause is lifted only in setHideTeach, by the same step's beStopTime flag.
                TimeScale.SetPause(true);
            }
            // 显示教学对话框文字
            if (teachControl.teachWord != null) {
	            // Each step shows at most one of the four boxes; an unknown dialogEnum hides them
	            // all.
	            if (teachControl.dialogEnum == TeachDialogEnum.Dialog_Nomal_Er) {           // 教学对话框(角色2)
		            teachDialogErTF.gameObject.SetActive(true);
		            teachWordErTX.text = teachControl.teachWord;
		            RectTransform dialogThisTF = teachDialogErTF.GetComponent<RectTransform>();
		            dialogThisTF.localPosition = new Vector3(teachControl.dialogPos.x, teachControl.dialogPos.y, 0);
	            } else if (teachControl.dialogEnum == TeachDialogEnum.Dialog_Nomal_Da) {    // 教学对话框(角色1)
		            teachDialogDaTF.gameObject.SetActive(true);
		            teachWordDaTX.text = teachControl.teachWord;
		            RectTransform dialogThisTF = teachDialogDaTF.GetComponent<RectTransform>();
		            dialogThisTF.localPosition = new Vector3(teachControl.dialogPos.x, teachControl.dialogPos.y, 0);
	            } else if (teachControl.dialogEnum == TeachDialogEnum.Dialog_Role1) {       // 剧情对话框(角色1)
		            teachRole1TX.gameObject.SetActive(true);
		            teachDialog1.SetDialogStr(teachControl.teachWord);
	            } else if (teachControl.dialogEnum == TeachDialogEnum.Dialog_Role2) {       // 剧情对话框(角色2)
		            teachRole2TX.gameObject.SetActive(true);
		            teachDialog2.SetDialogStr(teachControl.teachWord);
	            } else{
		            teachRole1TX.gameObject.SetActive(false);
		            teachRole2TX.gameObject.SetActive(false);
		            teachDialogDaTF.gameObject.SetActive(false);
		            teachDialogErTF.gameObject.SetActive(false);
	            }
            }


            // 显示手指点击状态(有两种，一种是死指，一种是闪烁手指)
            if (teachEnum == TeachEnum.Teach_FlyModelMove)
            {
                teachFingerFlyTF.gameObject.SetActive(true);
            }
            // Finger visibility comes from the step's config; direction and glow are applied even
            // when it stays hidden.
            teachFingerTX.gameObject.SetActive(teachControl.beTeachFinger);
            SetTeachFingerDic(teachControl.fingerDic, teachControl.beFingerLight);

            // 显示教学按钮
            if (teachControl.beTeachBtn && teachBtn) {
                teachControl.teachBtn = teachBtn;
                if (teachBtn.parent != teachParent) {
                    teachControl.teachBtnParent = teachBtn.parent;
                }
                teachParent.gameObject.SetActive(true);
                teachControl.teachBtn.SetParent(teachParent);
                teachControl.teachBtn.gameObject.SetActive(true);
                teachFingerTX.GetComponent<RectTransform>().anchoredPosition = teachControl.fingerPos;
            }
            
            // 显示教学手指不消失时间
            if (teachControl.limitTime > 0 && teachControl.teachLimit == TeachLimit.Limit_Time)
            {
                btnTeackTF.gameObject.SetActive(true);
                StartCoroutine(teachShowTime(teachControl.limitTime, teachEnum));
                if (teachControl.clickDelayTime > 0) {      // 教学点击延后
                    StartCoroutine(clickDelayTime(teachControl.clickDelayTime));
                }
            }
            else
            {
                btnTeackTF.gameObject.SetActive(false);
            }
            
            // 教学播放音效
            if (teachControl.bePlayAudio && teachControl.audioClip_teach) {
                SoundEffectMgr.self.SetPlayEffectAC(teachControl.audioClip_teach);
            }

            return true;

        }
        return false;
    }

    // 教学显示时间
    System.Collections.IEnumerator teachShowTime(float delay, TeachEnum teachenum)
    {
        // teachEnum here is the field and teachenum the step that started the timer, so the step
        // ends only if it is still the one showing.
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        if (teachEnum == teachenum) {
            SetEndTeach(teachEnum);
        }
    }

    // 剧情对话点击后续
    System.Collections.IEnumerator clickDelayTime(float delay)
    {
        // The flag is cleared when the delay ends or sooner by setHideTeach or InitTeach.
        beClickDelay = true;
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        beClickDelay = false;
    }

    // 教学点击手指方位
    void SetTeachFingerDic(TeachFingerDic fingerdic, bool fingerlight)
    {
        // A 180° turn about Y mirrors the finger left to right, and about X top to bottom; any
        // other direction value keeps the previous rotation.
        teachLightTF.gameObject.SetActive(fingerlight);
        if (fingerdic == TeachFingerDic.F_LeftDown) // 右上
        {
            teachFinger.eulerAngles = new Vector3(0, 0, 0);
        }
        else if (fingerdic == TeachFingerDic.F_RightDown) // 左上
        {
            teachFinger.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (fingerdic == TeachFingerDic.F_LeftUp) // 右下
        {
            teachFinger.eulerAngles = new Vector3(180, 0, 0);
        }
        else if (fingerdic == TeachFingerDic.F_RightUp) // 左下
        {
            teachFinger.eulerAngles = new Vector3(180, 180, 0);
        }
    }

    /// <summary>
    /// 设置教学点击已经触碰教学按钮
    /// </summary>
    /// <param name="bePoint"></param>
    /// <param name="teachenum"></param>
    public void SetPointTeachBtn(bool bePoint, TeachEnum teachenum)
    {
        // Only for the movement step: while the player touches the taught control, the backdrop
        // and finger are hidden, and they come back on release; the step itself stays open.
        if (teachenum == teachEnum && teachEnum == TeachEnum.Teach_Move)
        {
            teachP.gameObject.SetActive(!bePoint); // 隐藏教学
            teachFingerTX.gameObject.SetActive(!bePoint);
        }
    }
    
    /// <summary>
    /// 设置点击教学点击后隐藏教学
    /// </summary>
    /// <param name="_teachenum"></param>
    public void SetEndTeach(TeachEnum _teachenum)
    {
        // Calls for any kind but the current one are ignored.
        if (teachEnum == TeachEnum.Teach_Null || teachEnum != _teachenum) {
            return;
        }

        switch (teachEnum) {
            case TeachEnum.Teach_Word1:
                setHideTeach();
                GamePanel.self.setStartTaskAni();
                break;
            case TeachEnum.Teach_SaveAnimal1:               // 营救小动物
                // A two-part step chains by asking SetTeachEnum for part 2 with the selected
                // chapter and no button; because the kinds differ, part 1 is hidden there first.
                SetTeachEnum(TeachEnum.Teach_SaveAnimal2, Data.self.selectChapterI, null);
                break;
            case TeachEnum.Teach_SaveAnimal2:               // 营救小动物
                setHideTeach();
                GamePanel.self.setStartTaskAni();
                break;
            case TeachEnum.Teach_TryRole1:                  // 试用角色教学
                SetTeachEnum(TeachEnum.Teach_TryRole2, Data.self.selectChapterI, null);
                break;
            case TeachEnum.Teach_TryRole2:                  // 试用角色教学
                setHideTeach();
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 5, false, false, null);
                break;
            case TeachEnum.Teach_FlyModelMove:                  // 飞机飞行模式教学
                setHideTeach();
                if (FlyShootModel.self.TeachCamera)
                {
                    FlyShootModel.self.TeachCamera.SetActive(false);
                }

                // If no story dialog is due, the fly sequence starts here with the same four calls
                // that PanelStoryDialog makes when that dialog ends.
                if (!PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_FlyMoveTeach))
                {
                    FollowC.self.ShowFlyComeInAni();
                    FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                    GamePanel.self.SetFlyPanel(true);
                    GamePanel.self.SetFlyStart();
                }
                break;
            case TeachEnum.Teach_FlyMoveWord:                  // 飞机飞行模式教学
                setHideTeach();
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;

            default:
                setHideTeach();
                break;
        }
    }
    
    // 教学界面隐藏
    void setHideTeach()
    {
        // Every config whose kind matches the current step is counted once in TeachMgr, has its
        // borrowed button put back, and unpauses the game if it paused it.
        for (int i = 0; i < TeachMgr.self.teachControl.Length; i++)
        {
            if (teachEnum == TeachMgr.self.teachControl[i].teachEnum)
            {
                TeachMgr.self.setTeachTimes(teachEnum, 1);
                if (TeachMgr.self.teachControl[i].beTeachBtn && TeachMgr.self.teachControl[i].teachBtn && TeachMgr.self.teachControl[i].teachBtnParent) {
                    TeachMgr.self.teachControl[i].teachBtn.SetParent(TeachMgr.self.teachControl[i].teachBtnParent);
                }
                //还原教学时间要求
                if (TeachMgr.self.teachControl[i].beStopTime) {
                    TimeScale.SetPause(false); // 恢复游戏进行
                }
            }
        }
        beClickDelay = false;
        teachEnum = TeachEnum.Teach_Null;
        // Deactivating triggers OnDisable, which removes the panel's depth order.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 游戏进行中教学手指切换位置
    /// </summary>
    /// <param name="_parent">手指的直接父类</param>
    /// <param name="pos">手指手指位置</param>
    /// <param name="show">手指是否显示</param>
    /// <param name="fingerdic">手指方位</param>
    public void SetFreeTeach(Transform _parent, Vector3 pos, bool show, TeachFingerDic fingerdic)
    {
        // When hiding, pos is applied only if the finger is moved back; otherwise it keeps its
        // current place.
        if (!show) {
            if (teachFingerTX.parent != this.transform) {
                teachFingerTX.SetParent(this.transform);
                teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0);
            }
        } else {
            // When shown, the finger moves under the given parent at pos and always glows.
            teachFingerTX.SetParent(_parent);
            teachFingerTX.gameObject.SetActive(true);
            teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0);
            SetTeachFingerDic(fingerdic, true);
        }
    }

    /// <summary>
    /// 教学面板点击的响应
    /// </summary>
    public void BtnTeach()
    {
        // For the dialog-style steps, a tap while the role text is still animating completes the
        // text instead of ending the step.
        if (teachEnum == TeachEnum.Teach_SaveAnimal1 || teachEnum == TeachEnum.Teach_SaveAnimal2
            || teachEnum== TeachEnum.Teach_TryRole1 || teachEnum== TeachEnum.Teach_TryRole2
            || teachEnum == TeachEnum.Teach_FlyModelMove)      // 营救小动物，对话教学一，教学二，角色试用教学1，角色试用教学2
        {
            if (teachRole1TX.gameObject.activeSelf && teachDialog1.showDialogAni) {     // 角色对话1
                teachDialog1.SetDialogOver();
                return;
            }
            if (teachRole2TX.gameObject.activeSelf && teachDialog2.showDialogAni) {     // 角色对话2
                teachDialog2.SetDialogOver();
                return;
            }
        }

        if (beClickDelay) {         // 在点击延后时间
            return;
        }

        SetEndTeach(teachEnum);
    }

    // 角色拖动点击教学面板
    public void SetDrag(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        // Only the flying-move step can be ended by dragging.
        if (teachEnum != TeachEnum.Teach_FlyModelMove) {
            return;
        }

        if (beClickDelay) {         // 在点击延后时间
            return;
        }

        // Whichever of SetDrag and SetEndDrag runs first ends the step; hiding resets teachEnum to
        // Teach_Null, so the other call returns early.
        SetEndTeach(teachEnum);
    }

    // 角色拖动结束点击教学面板
    public void SetEndDrag(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (teachEnum != TeachEnum.Teach_FlyModelMove) {
            return;
        }

        if (beClickDelay) {         // 在点击延后时间
            return;
        }

        SetEndTeach(teachEnum);
    }
}
