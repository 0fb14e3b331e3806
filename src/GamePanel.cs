/*
 * Runs the in-game HUD. A static self reference lets other scripts open, close and call into the
 * single panel. OnEnable resets per-run Data fields and chooses which attack and skill buttons
 * appear, based on tutorial progress, chapter and endless mode. Each frame Update passes joystick
 * and attack input to Player and counts the skill cooldowns down into the fill amounts of the
 * button masks. Button handlers start skills and their cooldowns, while the pause, win, boss and
 * return calls toggle sub-panels, time scale and audio. OnEnable pushes a pause callback onto
 * UiMgr.PanelAction and OnDisable pops the last entry, so the two must stay paired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public const string panelName = "GamePanel";
    /// <summary>
    /// Awake sets this, and OpenPanel and ClosePanel fill it from UiMgr when it is still null; the
    /// static helpers all go through it.
    /// </summary>
    public static GamePanel self;

    [CNName("普通界面")]
    public GameObject nomalPanel;
    [CNName("飞行模式界面")]
    public GameObject flyShootPanel;
    [CNName("攻击按钮")]
    public EventTrigger attackBtn;
    [CNName("暂停游戏界面")]
    public Transform stopPanel;
    [CNName("Boss出现提示界面")]
    public Transform BossComePanel;
    [Header("玩家技能按钮遮罩")]
    public Image[] playerSkillCDTmImage;
    [Header("玩家技能按钮")]
    public Button[] playerSkillBtn;
    [CNName("攻击间隔")]
    public float attackBtnCD = 1;
    [CNName("初始任务展示界面")]
    public TaskShow taskShow;
    [CNName("移动通知摇杆")]
    public Joystick joystick;
    [CNName("展示连击数脚本")]
    public HitAni gameDoubleHit;
    [CNName("前进标识")]
    public GoRight goRightAni;
    [CNName("Boss血条")]
    public BossHp bossHp;
    [CNName("技能提示动画")]
    public Transform skillTipAni;
    [CNName("退出游戏确定界面")]
    public Transform backMainMenuTip;
    [CNName("游戏中任务展示界面")]
    public GameObject taskTopShow;
    [CNName("暂停按钮")]
    public GameObject pauseObj;
    [CNName("当前变形技能CD")]
    public float curTransfromCD;
    /// <summary>
    /// GetSkillCD loads this only when the current player is Tank5; for any other player it keeps
    /// whatever value it last had.
    /// </summary>
    private float recordTransfromCD;

    /// <summary>
    /// AttackBtnDown sets this and AttackBtnUp clears it; Update reads it only when tempAttackBtnCD
    /// has run out.
    /// </summary>
    bool isAttackBtnDown;
    float tempAttackBtnCD;

    [CNName("Boss到来音效")]
    public AudioClip BossComeAudio;

    /// <summary>
    /// Full cooldown lengths per skill. Each public IsInCD list beside it holds the seconds left,
    /// and 0 means ready. ShowSkillCD and the release methods read only index 0 of every list.
    /// </summary>
    List<float> playerSkillCD = new List<float>(3);
    [Header("显示坦克技能按钮CD")]
    public List<float> playerSkillIsInCD = new List<float>(3);
    List<float> followCSkillCD = new List<float>(3);
    [Header("显示飞机技能按钮CD")]
    public List<float> followCSkillIsInCD = new List<float>(3);
    /// <summary>
    /// Filled with the same follower cooldown values as followCSkillCD but counted separately, so
    /// the fly skill and the follower skill cool down on their own timers.
    /// </summary>
    List<float> followCFlySkilCD = new List<float>(3);
    [Header("显示飞行模式飞机技能按钮CD")]
    public List<float> followCFlyShillIsInCD = new List<float>(3);
    [System.NonSerialized]
    public bool beTeachFlySkill;
    [System.NonSerialized]
    public bool beTeachMove;

    /// <summary>
    /// GetSkillCD raises any skill cooldown at or below this floor up to the floor.
    /// </summary>
    private float minSkillCD;
    private float tempFillAmount;
    private int weaponI;
    bool beGameWinAni;
    bool beShowSkillTipAni;
    int tipSkillIndex;
    float showSkillTipAniTime;


    bool beShowFreeTeach;
    float freeTeachDelayTime;
    [CNName("士兵出击警告")]
    public GameObject ChargeShowObj;
    [CNName("士兵出击警告出现时间")]
    public float moveTime;  //出现时间
    [CNName("士兵出击警告停滞时间")]
    public float stayTime;  //停滞时间

    static System.Action kr;
    /// <summary>
    /// Returns false when no instance has been registered yet or when its GameObject is inactive.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Needs either Awake to have run already or UiMgr to return a panel named panelName; otherwise
    /// self is still null when SetActive is called.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform tran = UiMgr.self.GetPanel(panelName);
            if (tran)
            {
                self = tran.GetComponent<GamePanel>();
            }
        }
        self.gameObject.SetActive(true);
    }
    /// <summary>
    /// Uses the same lookup as OpenPanel, so it has the same precondition on self or UiMgr.
    /// </summary>
    public static void ClosePanel()
    {
        if (self == null)
        {
            Transform tran = UiMgr.self.GetPanel(panelName);
            if (tran)
            {
                self = tran.GetComponent<GamePanel>();
            }
        }
        self.gameObject.SetActive(false);
    }
    private void Awake()
    {
        self = this;
    }
    void OnEnable()
    {
        // OnDisable removes the last entry of this list, which matches this callback only if
        // nothing else was added after it.
        UiMgr.self.PanelAction.Add(() => { stopGame(); });

        self.flyShootPanel.gameObject.SetActive(false);
        self.nomalPanel.gameObject.SetActive(true);
        taskShow.gameObject.SetActive(true);
        // ShowTransfromBtn and GetSkillCD must run before the first Update, because ShowSkillCD
        // indexes the cooldown lists and playerSkillBtn[3].
        ShowTransfromBtn();
        GetSkillCD();
        BossComePanel.gameObject.SetActive(false);

        beGameWinAni=false;
        // A value of -1 means no stored role; OnDisable writes these back to curPlayerI and
        // curFollowCI only when they differ.
        Data.self.tryLastPlayerI = -1;
        Data.self.tryLastFollowCI = -1;
        SpecialEnemy.ShowShoesAudioNum = 0;

        SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.gameBgAudio);

        
        bossHp.gameObject.SetActive(false);
        Data.self.curReviveNum = 0;
        Data.self.passGameUseTime = 0;

        // When CameraMgr reports isSceneStart, all tutorial gating is skipped and the attack
        // button and both skill buttons are shown.
        if (CameraMgr.self.isSceneStart)
        {
            attackBtn.gameObject.SetActive(true);
            playerSkillBtn[0].gameObject.SetActive(true);
            playerSkillBtn[1].gameObject.SetActive(true);
        }
        else
        {
            // Each of four conditions alone is enough to show the button: its tutorial is
            // finished, tutorials are cancelled, the chapter index is above 0, or endless mode is
            // on.
            if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Attack) || InitSet.self.beCancleTeach||Data.self.selectChapterI>0||Data.self.endlessMode)
            {
                attackBtn.gameObject.SetActive(true);
            }
            else
            {
                attackBtn.gameObject.SetActive(false);
            }

            if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Tank1_Skill) || InitSet.self.beCancleTeach || Data.self.selectChapterI > 0 || Data.self.endlessMode)
            {
                playerSkillBtn[0].gameObject.SetActive(true);
                playerSkillBtn[1].gameObject.SetActive(true);
            }

            else
            {
                playerSkillBtn[0].gameObject.SetActive(false);
                playerSkillBtn[1].gameObject.SetActive(false);
            }

            // In chapter 1 this overrides the check above, so both skill buttons stay hidden until
            // the TeachEnum.龙神机甲变身 tutorial is finished.
            if (Data.self.selectChapterI == 1 && !TeachMgr.self.CheckTeachOver(TeachEnum.龙神机甲变身))
            {
                playerSkillBtn[0].gameObject.SetActive(false);
                playerSkillBtn[1].gameObject.SetActive(false);
            }
        }
        
        
            // The fly-skill button always starts hidden; SetFlyPanel decides whether it shows
            // later.
            playerSkillBtn[2].gameObject.SetActive(false);
        
        
        
        
        beTeachMove = false;
        skillTipAni.gameObject.SetActive(false);

        if (!CameraMgr.self.isSceneStart)
        {
            StoryDialogMgr.self.SetInit();

            if (Data.self.endlessMode == false)
            {
                // The chapter-start dialog opens after a 0.1 second delay through
                // Tool.SetCoroutine, while endless mode opens its dialog at once with chapter -1.
                Tool.SetCoroutine(this, () => { PanelStoryDialog.OpenPanel(Data.self.selectChapterI,DialogPath.Path_ChapterStart); }, 0.1f);
            }
            else
            {
                PanelStoryDialog.OpenPanel(-1, DialogPath.Path_EndLessStart);
            }
        }

        
            // While beBtnDisable is true, skills, pausing and joystick movement are blocked; other
            // code has to clear it.
            Data.self.beBtnDisable = true;
        

        beTeachFlySkill = false;
        Data.self.beGameRunning = true;


        if (Data.self.endlessMode)
        {
            Data.self.EnterEndLessModelNum++;
        }
        Data.self.EndLessBossWave = 0;
    }
    void OnDisable()
    {
        // If the stored role differs from the current one, it is written back and the stored value
        // is cleared. For example, a stored 2 with a current 4 leaves curPlayerI at 2 and
        // tryLastPlayerI at -1.
        if (Data.self.tryLastPlayerI != -1&& Data.self.tryLastPlayerI!= Data.self.curPlayerI)
        {
            Data.self.curPlayerI = Data.self.tryLastPlayerI;
            Data.self.tryLastPlayerI = -1;
        }
        if (Data.self.tryLastFollowCI != -1&& Data.self.tryLastFollowCI!= Data.self.curFollowCI)
        {
            Data.self.curFollowCI = Data.self.tryLastFollowCI;
            Data.self.tryLastFollowCI = -1;
        }

        Data.self.beGameRunning = false;

        Data.self.endlessMode=false;

        // This guard keeps an empty list from being indexed at -1.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// Rebuilds every cooldown list from Data's property tables for the current player and
    /// follower, with one entry per SkillPropertys element and each entry starting ready at 0. The
    /// floor is applied as in this example: with minSkillCD 0.5, a cooldown of 0.2 becomes 0.5
    /// while 3 stays 3.
    /// </summary>
    public void GetSkillCD()
    {
        playerSkillCD.Clear();
        playerSkillIsInCD.Clear();
        for (int i = 0; i < Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys.Length; i++)
        {
            float t = Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys[i].SkillCD <= minSkillCD ? minSkillCD : Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys[i].SkillCD;
            playerSkillCD.Add(t);
            playerSkillIsInCD.Add(0);
        }

        followCSkillCD.Clear();
        followCSkillIsInCD.Clear();
        followCFlySkilCD.Clear();
        followCFlyShillIsInCD.Clear();
        for (int i = 0; i < Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys.Length; i++)
        {
            float t = Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys[i].SkillCD <= minSkillCD ? minSkillCD : Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys[i].SkillCD;
            followCSkillCD.Add(t);
            followCSkillIsInCD.Add(0);
            followCFlySkilCD.Add(t);
            followCFlyShillIsInCD.Add(0);
        }
        // Only Tank5 resets the transform cooldown, and it resets it to ready (0).
        if (Player.self.id == (int)PlayerEnum.Tank5)
        {
            recordTransfromCD = Data.self.PlayerPropertys[Data.self.curPlayerI].transfromCD;
            curTransfromCD = 0;
            WDebug.WLog("获取变形机甲CD:"+ recordTransfromCD);
        }
    }

    /// <summary>
    /// Counts each index-0 timer down by Tool.deltaTime and sets its mask fill to remaining over
    /// total, or to 1 when the Button component is disabled. For example, 1.5 s left of a 6 s
    /// cooldown gives a fill of 0.25. A fill is written only when its value changes.
    /// </summary>
    void ShowSkillCD()
    {
        if (playerSkillIsInCD[0] > 0)
        {
            playerSkillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            // Clamping the overshoot to exactly 0 matters because the release methods treat only a
            // value of 0 as ready.
            playerSkillIsInCD[0] = 0;
        }
        tempFillAmount = playerSkillBtn[0].enabled ? playerSkillIsInCD[0] / playerSkillCD[0] : 1;
        if (playerSkillCDTmImage[0].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[0].fillAmount = tempFillAmount;
        }

        if (followCSkillIsInCD[0] > 0)
        {
            followCSkillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            followCSkillIsInCD[0] = 0;
        }
        tempFillAmount = playerSkillBtn[1].enabled ? followCSkillIsInCD[0] / followCSkillCD[0] : 1;
        if (playerSkillCDTmImage[1].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[1].fillAmount = tempFillAmount;
        }

        if (followCFlyShillIsInCD[0] > 0)
        {
            followCFlyShillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            followCFlyShillIsInCD[0] = 0;
        }
        tempFillAmount = playerSkillBtn[2].enabled ? followCFlyShillIsInCD[0] / followCFlySkilCD[0] : 1;
        if (playerSkillCDTmImage[2].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[2].fillAmount = tempFillAmount;
        }
        showSkillTipAni();


        // The transform timer uses Time.deltaTime, unlike the skill timers above, which use
        // Tool.deltaTime.
        if (curTransfromCD>0)
        {
            curTransfromCD -= Time.deltaTime;
        }
        else
        {
            curTransfromCD = 0;
        }


        tempFillAmount = playerSkillBtn[3].enabled ? curTransfromCD / recordTransfromCD : 1;
        if (playerSkillCDTmImage[3].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[3].fillAmount = tempFillAmount;
        }
    }

    void Update()
    {
        if(Player.self == null)
        {
            return;
        }
        if (Player.self !=null&&Player.self.gameObject.activeSelf && !Player.self.isKeyBoardControl && !PanelGameSuccess.bePanelActive() && !PanelGameFail.bePanelActive() && !Data.self.beBtnDisable)
        {
            // The second argument is true when the joystick knob sits at or to the right of the
            // background's x position.
            Player.self.SetControlMove(joystick.isClick, (joystick.joystickCenter.anchoredPosition.x >= joystick.joystickBackground.anchoredPosition.x));
        }

        // When the timer has run out, the current button state is passed on and the timer
        // restarts, so Player sees the state once per attackBtnCD seconds.
        if (tempAttackBtnCD <= 0)
        {
            Player.self.SetControlAttack(isAttackBtnDown);
            tempAttackBtnCD = attackBtnCD;
        }
        else
        {
            tempAttackBtnCD -= Tool.deltaTime; ;
        }


        ShowSkillCD();
        // Play time adds up only while the game is neither won nor over.
        if (!Data.self.isGameWin&&!Data.self.isGameOver)
        {
            Data.self.passGameUseTime += Time.deltaTime;
        }

        if(!CameraMgr.self.isSceneStart)
        {
            showFreeTeach();
        }

    }
    /// <summary>
    /// Every player skill i shares the single cooldown at index 0. The cooldown and the sound start
    /// only if SetControlSkill reports success, but the tutorial check below runs either way.
    /// </summary>
    public void SetReleaseSkills(int i)
    {
        if(playerSkillIsInCD[0]!=0||Data.self.beBtnDisable)
        {
            return;
        }

        if (Player.self.SetControlSkill(i))
        {
            beShowSkillTipAni = false;
            playerSkillIsInCD[0] = playerSkillCD[0];
            playerSkillCDTmImage[0].fillAmount = 1;

            SoundEffectMgr.self.SetPlayEffectAC((UiMgr.self.playerSkillAudios[0]).audioClips[i]);
        }

        if (PanelTeach.bePanelActive() && i == 0 && PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Tank1_Skill);
        }

    }

    /// <summary>
    /// Unlike the player skills, the cooldown here starts without checking whether DoControlSkill
    /// succeeded. The sound uses clip i of the first player skill audio set.
    /// </summary>
    public void SetFollowCReleaseSkills(int i)
    {
        if (followCSkillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }
        beShowSkillTipAni = false;
        FollowC.self.DoControlSkill();
        followCSkillIsInCD[0] = followCSkillCD[0];
        playerSkillCDTmImage[1].fillAmount = 1;

        SoundEffectMgr.self.SetPlayEffectAC((UiMgr.self.playerSkillAudios[0]).audioClips[i]);

    }
    /// <summary>
    /// Always plays clip 0. Finishing the fly-skill tutorial here also sets beTeachFlySkill.
    /// </summary>
    public void SetFlySkill()
    {
        if (followCFlyShillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }
        FollowC.self.SetFlySkill();
        followCFlyShillIsInCD[0] = followCFlySkilCD[0];
        playerSkillCDTmImage[2].fillAmount = 1;
        SoundEffectMgr.self.SetPlayEffectAC((UiMgr.self.playerSkillAudios[0]).audioClips[0]);

        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_FlyModelSkill)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_FlyModelSkill);
            beTeachFlySkill = true;
        }
    }

    public void SetShowBossCome()
    {
        BossComePanel.gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(BossComeAudio);
    }

    public void SetShowBossStart(bool isShow)
    {
    }

    /// <summary>
    /// Refuses to pause during the win animation, during any tutorial, while the pause panel is
    /// already open, when the player is dead, or while buttons are disabled. Otherwise it releases
    /// the joystick, opens the pause panel, pauses time, mutes background and speech audio when
    /// sound is on, and tells the SDK.
    /// </summary>
    public void stopGame()
    {
        if (beGameWinAni||PanelTeach.self.teachEnum != TeachEnum.Non||stopPanel.gameObject.activeSelf)
        {
            return;
        }
        if (Player.self.curStateType == Player.StateEnum.Dead)
        {
            return;
        }
        if(Data.self.beBtnDisable)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        SetJoySticMove();
        this.stopPanel.gameObject.SetActive(true);
        TimeScale.SetPause(true);
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(0);
            SoundEffectMgr.self.SetSpeakAudioVolume(0);
        }

        LSDKManager.Instance.sdkInstance.OnGamePause();
    }
    /// <summary>
    /// Undoes stopGame's panel, time scale and volume changes, setting the volumes back to 1.
    /// </summary>
    public void continueGame()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        this.stopPanel.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }
    }

    /// <summary>
    /// Only opens the return confirmation prompt; GoBackCapter does the actual leaving.
    /// </summary>
    public void reStartGame()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        this.backMainMenuTip.gameObject.SetActive(true);
    }
    public void GoBackCapter()
    {
        StartCoroutine(StartGoBackCapter());
    }
    /// <summary>
    /// Restores the volumes, marks the game as over, hides every pooled object and shows the
    /// loading panel. It then waits until the "Clear" scene finishes loading before opening tank
    /// selection.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        SoundEffectMgr.self.SetLoopAudioStop();
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }
        ChapterMgr.self.GameStart = false;
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();

        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;

        // Deactivating the panel triggers OnDisable, which clears beGameRunning and endless mode.
        gameObject.SetActive(false);
        PanelSelectTank.OpenPanel(false, false,false,false);
    }

    /// <summary>
    /// Cycles weaponI through 0, 1, 2, 3, 4 and back to 0.
    /// </summary>
    public void setWeapon()
    {
        if (weaponI >= 4)
        {
            weaponI = 0;
        }
        else
        {
            weaponI++;
        }
    }

    public void AttackBtnDown()
    {
        isAttackBtnDown=true;
        // Outside scene start, any press of the attack button ends the attack tutorial.
        if (!CameraMgr.self.isSceneStart)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Attack);
        }
        
    }
    public void AttackBtnUp()
    {
        isAttackBtnDown=false;
    }

    public void SetJoySticMove()
    {
        // Passing a null drag event to OnEndDrag releases the joystick the same way the end of a
        // real drag would.
        joystick.OnEndDrag(null);
    }

    public void setStartTaskAni()
    {
        taskShow.setStartTask();
    }

    public void showAnimalWavesNear(int wavenums,int maxwave)
    {
        taskShow.showAnimalWavesNear(wavenums,maxwave);
    }


    public void showHitAni(HitAniType aniType,AudioClip audioClip)
    {
        WDebug.WLog("展示连击动画_GamePanel");
        gameDoubleHit.showHitAni(aniType);
        SoundEffectMgr.self.SetPlayEffectAC(audioClip);
    }

    public void showGoRightAni(bool show)
    {
        goRightAni.showGoRight(show);
    }

    /// <summary>
    /// In endless mode this can run more than once, and it never sets isGameWin, so play time keeps
    /// counting. Outside endless mode, beGameWinAni makes it act only once per enable.
    /// </summary>
    public void showGameWin()
    {
        Debug.Log("win");
        if (Data.self.endlessMode)
        {
            taskShow.showGameWinAni();
            Data.self.UpdateGamePlayRoleHp();
            Data.self.beBtnDisable = true;
            WDebug.WLog("玩家失控_GamePanel");
            Player.self.IsDisControl = true;
            SetJoySticMove();
        }
        else
        {
            if (beGameWinAni)
            {
                return;
            }
            beGameWinAni = true;
            Data.self.isGameWin = true;
            Data.self.UpdateGamePlayRoleHp();
            Data.self.beBtnDisable = true;
            taskShow.showGameWinAni();
            SetJoySticMove();
            ChapterMgr.self.GameStart = false;
            WDebug.WLog("玩家失控_GamePanel");
            Player.self.IsDisControl = true;
            FollowC.self.SetFlyControl(false);
        }
    }


    /// <summary>
    /// In endless mode the per-bar maximum is AllMaxHp/10 using integer division, so 1005 gives
    /// 100.
    /// </summary>
    public void showBossHp(int hp,int MaxHp,int AllMaxHp,ChapterBossEnum bossEnum)
    {
        if (Data.self.endlessMode)
        {
            bossHp.showBossHp(hp, AllMaxHp/10, AllMaxHp, bossEnum);
        }
        else
        {
            bossHp.showBossHp(hp, MaxHp, AllMaxHp, bossEnum);
        }
    }


    /// <summary>
    /// Hides the tip when no relevant skill is ready: in fly mode when the fly skill is cooling
    /// down or hidden, and otherwise only when both the player skill and the follower skill are
    /// cooling down. On the first ready frame it picks a target button, then keeps the tip on that
    /// button for 5 seconds before picking again.
    /// </summary>
    void showSkillTipAni()
    {
        bool beShowTimp=true;
        if (Data.self.beFlyModel)
        {
            if (followCFlyShillIsInCD[0]>0|| !playerSkillBtn[2].gameObject.activeSelf)
            {
                beShowTimp = false;
            }
        }
        else
        {
            if (playerSkillIsInCD[0] > 0 && followCSkillIsInCD[0] > 0)
            {
                beShowTimp = false;
            }
        }
        if (!beShowTimp)
        {
            beShowSkillTipAni = false;
            skillTipAni.gameObject.SetActive(false);
            return;
        }

        if(!beShowSkillTipAni)
        {
            beShowSkillTipAni = true;
            setShowSkillTipAni();
        }

        showSkillTipAniTime -= Time.deltaTime;
        if(showSkillTipAniTime>=0)
        {
            skillTipAni.position = new Vector3(playerSkillBtn[tipSkillIndex].transform.position.x, playerSkillBtn[tipSkillIndex].transform.position.y, playerSkillBtn[tipSkillIndex].transform.position.z);
        }
        else
        {
            setShowSkillTipAni();
        }

    }
    /// <summary>
    /// Prefers the player skill but skips the button already tipped, so with both skills ready the
    /// tip moves between buttons 0 and 1 every 5 seconds. If nothing qualifies, the timer stays
    /// below zero and the choice is retried each frame.
    /// </summary>
    void setShowSkillTipAni()
    {
        if (Data.self.beFlyModel)
        {
            if(playerSkillBtn[2].gameObject.activeSelf && followCFlyShillIsInCD[0] == 0)
            {
                tipSkillIndex = 2;
                showSkillTipAniTime = 5;
                skillTipAni.gameObject.SetActive(true);
            }
        }
        else
        {
            // Neither skill is tipped unless both skill buttons are visible.
            if (!playerSkillBtn[0].gameObject.activeSelf||!playerSkillBtn[1].gameObject.activeSelf)
            {
                return;
            }

            if (playerSkillIsInCD[0] == 0 && tipSkillIndex != 0)
            {
                tipSkillIndex = 0;
                showSkillTipAniTime = 5;
                skillTipAni.gameObject.SetActive(true);
            }
            else if (followCSkillIsInCD[0] == 0 && tipSkillIndex != 1)
            {
                tipSkillIndex = 1;
                showSkillTipAniTime = 5;
                skillTipAni.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// In chapter 0, after 5 seconds with the joystick untouched and no tutorial running, shows a
    /// finger hint at the joystick, offset right by half its background width. Attack mode, a game
    /// not started, a win, or touching the joystick closes the hint and resets the delay.
    /// </summary>
    void showFreeTeach()
    {
        if (Data.self.isAttackMode || !ChapterMgr.self.GameStart || Data.self.isGameWin || joystick.isClick)
        {
            SetFreeTeachClose();
            return;
        }

        if (PanelTeach.bePanelActive() || PanelTeach.self.teachEnum != TeachEnum.Non || beShowFreeTeach || Data.self.selectChapterI != 0)
        {
            return;
        }
        if (!beShowFreeTeach)
        {
            freeTeachDelayTime += Time.deltaTime;
        }
        if(freeTeachDelayTime > 5f)
        {
            beShowFreeTeach = true;
            PanelTeach.self.SetFreeTeach(joystick.transform, new Vector3(joystick.joystickBackground.rect.width/2, 0, 0), true, TeachFingerDic.F_RightDown);
        }
    }
    /// <summary>
    /// Acts only when a hint is showing, so calling it every frame from showFreeTeach does not
    /// reset PanelTeach again and again.
    /// </summary>
    public void SetFreeTeachClose()
    {
        if (!beShowFreeTeach)
        {
            return;
        }

        beShowFreeTeach = false;
        freeTeachDelayTime = 0;
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);
        
    }
    /// <summary>
    /// Switches to the fly layout. The fly-skill button shows only when the follower index is not 0
    /// and one of these holds: tutorials are cancelled, the fly-skill tutorial is finished, or the
    /// chapter index is above 4.
    /// </summary>
    public void SetFlyPanel(bool befly)
    {
        flyShootPanel.SetActive(true);
        nomalPanel.SetActive(false);
        taskTopShow.SetActive(true);
        pauseObj.SetActive(true);
        playerSkillBtn[0].gameObject.SetActive(false);
        playerSkillBtn[1].gameObject.SetActive(false);
        bool beShowSkillbtn = Data.self.curFollowCI != 0 && (InitSet.self.beCancleTeach || TeachMgr.self.CheckTeachOver(TeachEnum.Teach_FlyModelSkill) || Data.self.selectChapterI > 4);
            playerSkillBtn[2].gameObject.SetActive(beShowSkillbtn);
        
        
    }
    public void SetFlyStart()
    {
        if (flyShootPanel)
        {
            flyShootPanel.GetComponent<FlyRunPanel>().SetShowFlyStart();
        }
    }
    public void SetFlyBossComeWarn()
    {
        if (flyShootPanel)
        {
            flyShootPanel.GetComponent<FlyRunPanel>().SetShowBossComeWarn();
        }
    }

    public void SoldierLeaderWarn(UnityEngine.Events.UnityAction moveComplete = null)
    {

    }

    public void SoldierLeaderWarn()
    {

    }

    /// <summary>
    /// Only the last player index, MaxPlayer-1, can transform, and the cooldown starts only when
    /// TransfromDragonGod reports success.
    /// </summary>
    public void TransformPlayer()
    {
        if (curTransfromCD>0)
        {
            return;
        }
        if (Data.self.curPlayerI==Data.MaxPlayer-1)
        {
            if (Player.self.TransfromDragonGod())
            {
                if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.龙神机甲变身)
                {
                    PanelTeach.self.SetEndTeach(TeachEnum.龙神机甲变身);
                }
                curTransfromCD = recordTransfromCD;
            }
        }
    }
    /// <summary>
    /// Button 3 shows only for the last player index, under extra conditions per chapter. Chapter 1
    /// needs the transform tutorial finished, chapter 0 needs the first tank-skill tutorial
    /// finished, and chapters above 1 need nothing more. Negative chapter indices hide the button.
    /// Without a TeachMgr, only the player check applies.
    /// </summary>
    public void ShowTransfromBtn()
    {
        if (TeachMgr.self)
        {
            if (Data.self.selectChapterI == 1)
            {
                if (TeachMgr.self.CheckTeachOver(TeachEnum.龙神机甲变身))
                {
                    playerSkillBtn[3].gameObject.SetActive(Data.self.curPlayerI == Data.MaxPlayer - 1);
                }
                else
                {
                    playerSkillBtn[3].gameObject.SetActive(false);
                }
            }
            else if (Data.self.selectChapterI == 0)
            {
                if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Tank1_Skill))
                {
                    playerSkillBtn[3].gameObject.SetActive(Data.self.curPlayerI == Data.MaxPlayer - 1);
                }
                else
                {
                    playerSkillBtn[3].gameObject.SetActive(false);
                }
            }
            else if (Data.self.selectChapterI > 1)
            {
                playerSkillBtn[3].gameObject.SetActive(Data.self.curPlayerI == Data.MaxPlayer - 1);
            }
            else
            {
                playerSkillBtn[3].gameObject.SetActive(false);
            }
        }
        else
        {
            playerSkillBtn[3].gameObject.SetActive(Data.self.curPlayerI == Data.MaxPlayer - 1);
        }
    }

    /// <summary>
    /// Adds more guards than stopGame: it does nothing when the game is over or when the pause,
    /// trial role, shop, fail or revive panel is active.
    /// </summary>
    public void FoucsStopGame()
    {
        if(stopPanel.gameObject.activeSelf||Data.self.isGameOver||PanelTryUseRole.bePanelActive()||PanelGameShop.bePanelActive()||PanelGameFail.bePanelActive()||PanelGameRelive.bePanelActive())
        {
            return;
        }
        stopGame();
    }
}
