/*
 * Drives one character model in the selection and upgrade UI. Its Animator receives a State
 * through the integer StateI, and Update sends the role back to Move (tanks) or Stand (others)
 * once any other clip has played through. Enabling inside a select or upgrade panel schedules an
 * appearance, which after SpecialAniDelay plays a special action and voice; flags block
 * overlapping repeats. Transforming tanks instead toggle between car and robot forms, time head
 * swaps and effects against the clip's progress, and save the form through the static
 * BeTransformRobot. isBaWangLong roles swap two animators between 机甲 and 龙.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UiRole : MonoBehaviour
{
    public RoleType roleType;
    public Transform roleTF;

    [KV.VisibilityWithBool("isBaWangLong", false)]
    public Animator myAnimator;

    /// <summary>
    /// Each member reaches the Animator as its integer value, so the order is part of the Animator
    /// contract: Move is 3, Transform 4, TransformCar 5, 变成机甲 7 and 变成龙 8.
    /// </summary>
    public enum State
    {
        None,
        Special,
        PaQi,
        Move,
        Transform,
        TransformCar,
        Stand,
        变成机甲,
        变成龙,
        出场
    }

    /// <summary>
    /// SpecialAniDelay is the wait between an appearance starting and its special action.
    /// SpecialDelayTM is how long a non-transforming special blocks the next one, and soundDelayTM
    /// is how long voice lines stay blocked after one plays.
    /// </summary>
    [CNName("进场特殊动画等待时间")]
    public float SpecialAniDelay;
    [CNName("点击特殊动画等待时间")]
    public float SpecialDelayTM;
    [CNName("音效等待时间")]
    public float soundDelayTM;
    [CNName("是否是机甲")]
    public bool BeJiJia;

    private AnimatorStateInfo curAnimatorStateInfo;
    /// <summary>
    /// Index into SoundEffectMgr's per-role clip arrays; set it through SetRoleI before a special
    /// action, and keep it within those arrays' range.
    /// </summary>
    private int roleI;

    /// <summary>
    /// True from the start of an appearance until its delay ends; while it is set,
    /// SetShowSpecialAni does nothing.
    /// </summary>
    [NonSerialized]
    public bool beAppearAni;
    [NonSerialized]
    public bool beShowSpecialAni;
    /// <summary>
    /// Records that showRoleAppear already ran since the last enable, so CheckAppear does not start
    /// a second appearance.
    /// </summary>
    private bool beShowAppearAni;

    private BearUI bearUI;

    /// <summary>
    /// Static, so every UiRole shares one car-or-robot form; it mirrors the PlayerPrefs key
    /// BeTransformRobot, where 1 means robot.
    /// </summary>
    public static bool BeTransformRobot;
    [CNName("是否是变形机甲")]
    public bool BeTransformPlayer;
    [CNName("是否是龙神机甲")]
    public bool isBaWangLong;

    [KV.VisibilityWithBool("isBaWangLong", true)]
    public Animator baWangLongAni;
    [KV.VisibilityWithBool("isBaWangLong", true)]
    public Animator jijiaAni;
    [KV.VisibilityWithBool("isBaWangLong", true)]
    public GameObject penhuoEffect;
    /// <summary>
    /// Defaults to 机甲, the first LongShenState member, so the first SetLongToJiJia call switches to
    /// 龙.
    /// </summary>
    [System.NonSerialized]
    public LongShenState curJiJiaState;
    private bool beSpecialAudioClip;

    [KV.VisibilityWithBool("BeTransformPlayer", true)]
    public CarRobotTF CarAndRobotInfo;
    [KV.VisibilityWithBool("BeTransformPlayer", true)]
    public Transform bodyTF;
    /// <summary>
    /// Seconds after a finished transform before the next automatic toggle in tank panels; zero
    /// turns automatic toggling off.
    /// </summary>
    [KV.VisibilityWithBool("BeTransformPlayer", true)]
    public float AutoTransformDelayTM;

    /// <summary>
    /// Scene references and timing for the car/robot switch. Each field ending in TM is compared
    /// with the transform clip's normalizedTime, so 0.5 means halfway through; the two scales are
    /// bodyTF's size for each form.
    /// </summary>
    [Serializable]
    public class CarRobotTF
    {
        public GameObject[] CarObjs;
        public GameObject[] RobotObjs;
        public GameObject carHeadObj;
        public GameObject robotHeadObj;
        public GameObject[] carEffectObj;
        public GameObject[] robotEffectObj;
        public GameObject[] carToRobotJiGuang;
        public AudioClip jiGuangAudioClip;
        public float carToRobotJiGuangTM;
        public GameObject[] carToRobotPenQi;
        public float carToRobotPenQiTM;
        public float CtoR_CarHeadDisTM;
        public float CtoR_RobotHeadShowTM;
        public float RtoC_RobotHeadDisTM;
        public float RtoC_CarHeadShowTM;
        public float CarInitScale;
        public float RobotInitScale;
        public GameObject carAniHuanRao;
        public GameObject robotAniHuanRao_SF;
        public GameObject robotAniHuanRao_CX;
    }

    private bool beCarHeadShow;
    private bool beRobotHeadShow;
    /// <summary>
    /// Set once the laser or PenQi objects are activated in the current transform, and cleared when
    /// a new transform starts.
    /// </summary>
    private bool beCarToRobotJiGuang;
    private bool beCarToRobotPenQi;
    /// <summary>
    /// Forces robot locomotion in Move even when the saved form is car; it is set once the UI shows
    /// the robot outside the tank panels.
    /// </summary>
    private bool beUiShowRobot;
    private float curAutoTransDelayTM;

    private void Awake()
    {
        bearUI = GetComponentInChildren<BearUI>();
    }

    public void SetRoleI(int i)
    {
        roleI = i;
    }
    void OnEnable()
    {
        if (roleType == RoleType.Tank)
        {
            if (PanelSelectTank.bePanelActive() || PanelTankUpdate.bePanelActive())
            {
                SetAnimParam(State.PaQi);
            }
        }
        beShowSpecialAni = false;
        beAppearAni = false;
        if (BeTransformPlayer)
        {
            InitRobotCarAni();
        }
        beShowAppearAni = false;
        beSpecialAudioClip = false;
        // Outside these four panels no appearance is scheduled, so a caller must invoke
        // showRoleAppear itself.
        if (PanelSelectTank.bePanelActive() || PanelTankUpdate.bePanelActive() || PanelSelectPlane.bePanelActive() || PanelPlaneUpdate.bePanelActive())
        {
            StartCoroutine(CheckAppear());
        }
        curAutoTransDelayTM = -1;
    }

    void OnDisable()
    {
        ResetLongState();
    }

    void Update()
    {
        SetCheckAnimState();
    }

    /// <summary>
    /// Sets beAppearAni at once to hold off special actions, then after half a second starts the
    /// appearance unless showRoleAppear ran in the meantime.
    /// </summary>
    IEnumerator CheckAppear()
    {
        beAppearAni = true;
        yield return new WaitForSeconds(0.5f);
        if (!beShowAppearAni)
        {
            showRoleAppear(null);
        }
    }

    public void showRoleAppear(Action end_action)
    {
        beAppearAni = true;
        beShowAppearAni = true;
        // StartCoroutine cannot run on an inactive object, so an inactive role only gets the JiJia
        // sound and PaQi below.
        if (gameObject.activeSelf)
        {
            StartCoroutine(ShowAppearSpecialAni());
        }
        if (BeJiJia && roleType == RoleType.Tank)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Role1_5);
            SetAnimParam(State.PaQi);
        }
    }

    IEnumerator ShowAppearSpecialAni()
    {
        if (gameObject.activeSelf)
            yield return new WaitForSeconds(SpecialAniDelay);
        beAppearAni = false;
        if (gameObject.activeSelf)
            SetShowSpecialAni();
    }

    /// <summary>
    /// Ignored while a special or an appearance is running. Non-transforming roles guard repeats
    /// with ShowSpecialAniDelay, while transforming tanks set beShowSpecialAni in
    /// SetTransformRobotToCar. Example: an isBaWangLong tank swaps forms, while a plain tank or any
    /// plane plays Special.
    /// </summary>
    public void SetShowSpecialAni()
    {
        if (beShowSpecialAni || beAppearAni)
        {
            return;
        }
        if (!BeTransformPlayer)
        {
            StartCoroutine(ShowSpecialAniDelay());
        }
        if (roleType == RoleType.Tank)
        {
            if (isBaWangLong)
            {
                SetLongToJiJia();
            }
            else if (BeTransformPlayer)
            {
                SetTransformRobotToCar();
            }
            else
            {
                SetAnimParam(State.Special);
            }
        }
        else
        {
            SetAnimParam(State.Special);
        }
        SetShowSpecialAudioClip();
    }

    /// <summary>
    /// Keeps beShowSpecialAni true for SpecialDelayTM seconds, so taps during the action are
    /// ignored.
    /// </summary>
    IEnumerator ShowSpecialAniDelay()
    {
        beShowSpecialAni = true;
        yield return new WaitForSeconds(SpecialDelayTM);
        if (beShowSpecialAni)
        {
            beShowSpecialAni = false;
        }
        beAppearAni = false;
    }

    /// <summary>
    /// roleI picks the speech from the tank or plane list, and the extra effect plays only if that
    /// slot holds a clip. For example, a plane with roleI 2 speaks E_UI_Plane[2] and adds
    /// E_UI_PlaneAir[2] if it is set.
    /// </summary>
    private void SetShowSpecialAudioClip()
    {
        if (beSpecialAudioClip)
        {
            return;
        }
        StartCoroutine(SpecialAudioClipDelay());
        if (roleType == RoleType.Tank)
        {
            SoundEffectMgr.self.SetPlaySpeakAC(SoundEffectMgr.self.E_UI_Tank[roleI]);
            if (SoundEffectMgr.self.E_UI_TankCar[roleI] != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_TankCar[roleI]);
            }
        }
        else
        {
            SoundEffectMgr.self.SetPlaySpeakAC(SoundEffectMgr.self.E_UI_Plane[roleI]);
            if (SoundEffectMgr.self.E_UI_PlaneAir[roleI] != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_PlaneAir[roleI]);
            }
        }
    }

    IEnumerator SpecialAudioClipDelay()
    {
        beSpecialAudioClip = true;
        yield return new WaitForSeconds(soundDelayTM);
        beSpecialAudioClip = false;
    }

    /// <summary>
    /// Without an Animator nothing happens, not even the scale tween or pose. On transforming
    /// roles, Move sets Forward to 1 for robot and 0 for car. Transform and TransformCar tween
    /// bodyTF over 0.5 s, and SetUpdate(true) makes the tween ignore time scale.
    /// </summary>
    private void SetAnimParam(State carState)
    {
        if (myAnimator == null)
        {
            return;
        }
        switch (carState)
        {
            case State.Move:
                if (BeTransformPlayer)
                {
                    myAnimator.SetFloat("Forward", BeTransformRobot || beUiShowRobot ? 1 : 0);
                }
                break;
            case State.Transform:
                bodyTF.DOScale(CarAndRobotInfo.RobotInitScale, 0.5f).SetUpdate(true);
                break;
            case State.TransformCar:
                bodyTF.DOScale(CarAndRobotInfo.CarInitScale, 0.5f).SetUpdate(true);
                break;
            case State.Special:
                if (bearUI)
                {
                    bearUI.SetStateType(BearUI.StateType.Pose);
                }
                break;
        }
        myAnimator.SetInteger("StateI", (int)carState);
    }

    /// <summary>
    /// Runs every frame. Once any state other than Move (tanks) or Stand (others) reaches
    /// normalizedTime 1, the role returns to that idle state; transforming tanks first get their
    /// threshold checks.
    /// </summary>
    private void SetCheckAnimState()
    {
        if (myAnimator != null)
        {
            curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (roleType == RoleType.Tank)
            {
                if (BeTransformPlayer)
                {
                    CheckRobotCarAnimaState();
                }
                if (!curAnimatorStateInfo.IsName("Move"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        SetAnimParam(State.Move);
                    }
                }
            }
            else
            {
                if (!curAnimatorStateInfo.IsName("Stand"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        SetAnimParam(State.Stand);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reloads the form from PlayerPrefs, defaulting to car when the key is missing, snaps the
    /// model to that form and restarts Move so Forward matches.
    /// </summary>
    private void InitRobotCarAni()
    {
        BeTransformRobot = PlayerPrefs.GetInt("BeTransformRobot", 0) == 0 ? false : true;
        ShowCarOrRobot(!BeTransformRobot);
        beUiShowRobot = false;
        SetAnimParam(State.Move);
    }

    /// <summary>
    /// Switches forms instantly. It resets the heads to scale 1 to undo earlier tweens, toggles
    /// both object sets and their effects, hides the lasers and sizes bodyTF. Entries of the
    /// non-laser arrays are used without null checks, so each must be assigned.
    /// </summary>
    private void ShowCarOrRobot(bool showCar)
    {
        if (!BeTransformPlayer)
            return;
        CarAndRobotInfo.carHeadObj.SetActive(showCar);
        CarAndRobotInfo.robotHeadObj.SetActive(!showCar);
        CarAndRobotInfo.carHeadObj.transform.localScale = new Vector3(1, 1, 1);
        CarAndRobotInfo.robotHeadObj.transform.localScale = new Vector3(1, 1, 1);

        for (int i = 0; i < CarAndRobotInfo.CarObjs.Length; i++)
        {
            CarAndRobotInfo.CarObjs[i].SetActive(showCar);
        }
        for (int i = 0; i < CarAndRobotInfo.RobotObjs.Length; i++)
        {
            CarAndRobotInfo.RobotObjs[i].SetActive(!showCar);
        }

        // GetComponentInChildren skips inactive children by default, so the BearUI found now
        // belongs to the form that was just activated.
        bearUI = GetComponentInChildren<BearUI>();
        for (int i = 0; i < CarAndRobotInfo.carEffectObj.Length; i++)
        {
            CarAndRobotInfo.carEffectObj[i].SetActive(showCar);
        }
        for (int i = 0; i < CarAndRobotInfo.robotEffectObj.Length; i++)
        {
            CarAndRobotInfo.robotEffectObj[i].SetActive(!showCar);
        }
        for (int i = 0; i < CarAndRobotInfo.carToRobotJiGuang.Length; i++)
        {
            if (CarAndRobotInfo.carToRobotJiGuang[i])
            {
                CarAndRobotInfo.carToRobotJiGuang[i].SetActive(false);
            }
        }
        if (CarAndRobotInfo.carAniHuanRao)
        {
            CarAndRobotInfo.carAniHuanRao.SetActive(showCar);
        }
        beCarHeadShow = showCar;
        beRobotHeadShow = !showCar;

        if (showCar)
        {
            bodyTF.localScale = new Vector3(CarAndRobotInfo.CarInitScale, CarAndRobotInfo.CarInitScale, CarAndRobotInfo.CarInitScale);
        }
        else
        {
            bodyTF.localScale = new Vector3(CarAndRobotInfo.RobotInitScale, CarAndRobotInfo.RobotInitScale, CarAndRobotInfo.RobotInitScale);
        }
    }

    /// <summary>
    /// Toggles the form in whichever direction the saved state points: robot goes to car and car to
    /// robot. It blocks further specials, stops the automatic timer and marks the transform
    /// unfinished for CheckRobotCarAnimaState. The new form is saved at once.
    /// </summary>
    private void SetTransformRobotToCar()
    {
        beShowSpecialAni = true;
        beTransformAniOver = false;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Tank[4]);

        curAutoTransDelayTM = -1f;
        if (BeTransformRobot)
        {
            SetAnimParam(State.TransformCar);
            if (SoundEffectMgr.self.E_TransformCar)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformCar);
            }
            // Car objects come back after Data.self.GameDelayTime(0.1f), and robot objects are not
            // hidden here.
            StartCoroutine(TransformDelay(true));
            BeTransformRobot = false;
            for (int i = 0; i < CarAndRobotInfo.robotEffectObj.Length; i++)
            {
                CarAndRobotInfo.robotEffectObj[i].SetActive(false);
            }
            if (CarAndRobotInfo.carAniHuanRao)
            {
                CarAndRobotInfo.carAniHuanRao.SetActive(true);
            }
        }
        else
        {
            SetAnimParam(State.Transform);
            if (SoundEffectMgr.self.E_TransformRobot)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);
            }

            for (int i = 0; i < CarAndRobotInfo.carEffectObj.Length; i++)
            {
                CarAndRobotInfo.carEffectObj[i].SetActive(false);
            }
            StartCoroutine(TransformDelay(false));
            BeTransformRobot = true;
            if (CarAndRobotInfo.carAniHuanRao)
            {
                CarAndRobotInfo.carAniHuanRao.SetActive(false);
            }
            if (CarAndRobotInfo.robotAniHuanRao_SF)
            {
                CarAndRobotInfo.robotAniHuanRao_SF.SetActive(true);
            }
            Tool.SetCoroutine(this, () =>
            {
                if (CarAndRobotInfo.robotAniHuanRao_CX)
                {
                    CarAndRobotInfo.robotAniHuanRao_CX.SetActive(true);
                }
            }, 1f);
        }
        beCarToRobotJiGuang = false;
        beCarToRobotPenQi = false;
        PlayerPrefs.SetInt("BeTransformRobot", BeTransformRobot ? 1 : 0);
    }

    /// <summary>
    /// 主机甲Ui中，剧情开始后将机甲切成机甲形态
    /// </summary>
    public void ShowTransformCarToRobot()
    {
        // Skipped for non-transforming roles. beUiShowRobot keeps Move on robot locomotion even if
        // the saved form is car, and isBaWangLong roles set the 机甲 animator instead of myAnimator.
        if (!BeTransformPlayer)
        {
            return;
        }
        ShowCarOrRobot(false);
        beUiShowRobot = true;
        if (isBaWangLong)
        {
            SetLongShenAniState(false, State.Move);
        }
        else
        {
            SetAnimParam(State.Move);
        }
    }

    IEnumerator DelayTransform()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(0.5f));
        SetAnimParam(State.Transform);
        if (SoundEffectMgr.self.E_TransformRobot)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);
        }

        for (int i = 0; i < CarAndRobotInfo.carEffectObj.Length; i++)
        {
            CarAndRobotInfo.carEffectObj[i].SetActive(false);
        }
        StartCoroutine(TransformDelay(false));
        BeTransformRobot = true;
    }

    /// <summary>
    /// Each frame it advances the automatic timer, fires each head, laser and PenQi step once as
    /// the transform clip passes its threshold, and detects the clip's end. Example: with
    /// AutoTransformDelayTM 5, the next toggle starts about 5 s after a transform ends.
    /// </summary>
    private void CheckRobotCarAnimaState()
    {
        if (curAutoTransDelayTM >= 0)
        {
            curAutoTransDelayTM += Tool.deltaTime;
        }
        // SetShowSpecialAni may refuse while beShowSpecialAni is still set; this check repeats
        // each frame until a car/robot toggle goes through and resets the timer to -1.
        if (curAutoTransDelayTM > AutoTransformDelayTM && AutoTransformDelayTM != 0 && beTransformAniOver)
        {
            SetShowSpecialAni();
        }

        if (curAnimatorStateInfo.IsName("Move"))
        {
            return;
        }
        else if (curAnimatorStateInfo.IsName("Transform"))
        {
            // Example: with CtoR_CarHeadDisTM 0.3, the car head shrinks to 0 over 0.1 s once 30%
            // of the clip has played. It is activated first so that the shrink is visible.
            if (beCarHeadShow && curAnimatorStateInfo.normalizedTime >= CarAndRobotInfo.CtoR_CarHeadDisTM)
            {
                beCarHeadShow = false;
                CarAndRobotInfo.carHeadObj.SetActive(true);
                CarAndRobotInfo.carHeadObj.transform.DOScale(0, 0.1f).SetUpdate(true);
            }
            if (!beRobotHeadShow && curAnimatorStateInfo.normalizedTime >= CarAndRobotInfo.CtoR_RobotHeadShowTM)
            {
                beRobotHeadShow = true;
                CarAndRobotInfo.robotHeadObj.SetActive(true);
                CarAndRobotInfo.robotHeadObj.transform.localScale = new Vector3(0, 0, 0);
                CarAndRobotInfo.robotHeadObj.transform.DOScale(1, 0.1f).SetUpdate(true);
            }
            if (!beCarToRobotJiGuang && curAnimatorStateInfo.normalizedTime >= CarAndRobotInfo.carToRobotJiGuangTM)
            {
                beCarToRobotJiGuang = true;
                for (int i = 0; i < CarAndRobotInfo.carToRobotJiGuang.Length; i++)
                {
                    if (CarAndRobotInfo.carToRobotJiGuang[i])
                    {
                        CarAndRobotInfo.carToRobotJiGuang[i].SetActive(true);
                    }
                }
                if (CarAndRobotInfo.jiGuangAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(CarAndRobotInfo.jiGuangAudioClip);
                }
            }
            if (!beCarToRobotPenQi && curAnimatorStateInfo.normalizedTime >= CarAndRobotInfo.carToRobotPenQiTM)
            {
                beCarToRobotPenQi = true;
                for (int i = 0; i < CarAndRobotInfo.carToRobotPenQi.Length; i++)
                {
                    CarAndRobotInfo.carToRobotPenQi[i].SetActive(true);
                }
            }
        }
        else if (curAnimatorStateInfo.IsName("TransformCar"))
        {
            if (beRobotHeadShow && curAnimatorStateInfo.normalizedTime >= CarAndRobotInfo.RtoC_RobotHeadDisTM)
            {
                beRobotHeadShow = false;
                CarAndRobotInfo.robotHeadObj.SetActive(true);
                CarAndRobotInfo.robotHeadObj.transform.DOScale(0, 0.1f).SetUpdate(true);
            }
            if (!beCarHeadShow && curAnimatorStateInfo.normalizedTime >= CarAndRobotInfo.RtoC_CarHeadShowTM)
            {
                beCarHeadShow = true;
                CarAndRobotInfo.carHeadObj.SetActive(true);
                CarAndRobotInfo.carHeadObj.transform.localScale = new Vector3(0, 0, 0);
                CarAndRobotInfo.carHeadObj.transform.DOScale(1, 0.1f).SetUpdate(true);
            }
        }
        // Runs once per transform. Inside a tank panel the timer restarts at 0 and the model snaps
        // to the form just saved; elsewhere the robot form is forced.
        if (!beTransformAniOver)
        {
            if (curAnimatorStateInfo.IsName("TransformCar") || curAnimatorStateInfo.IsName("Transform"))
            {
                if (curAnimatorStateInfo.normalizedTime >= 1)
                {
                    StartCoroutine(TransformAniOver());
                    if (PanelSelectTank.bePanelActive() || PanelTankUpdate.bePanelActive())
                    {
                        curAutoTransDelayTM = 0;
                        InitRobotCarAni();
                    }
                    else
                    {
                        beUiShowRobot = true;
                        ShowCarOrRobot(false);
                    }
                    beTransformAniOver = true;
                }
            }
        }
    }
    bool beTransformAniOver;
    /// <summary>
    /// Releases the special-action block only after Data.self.GameDelayTime(0.2f), so a tap right
    /// at the clip's end is still ignored.
    /// </summary>
    IEnumerator TransformAniOver()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(0.2f));
        beShowSpecialAni = false;
    }

    IEnumerator TransformDelay(bool beTranscar)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(0.1f));
        if (beTranscar)
        {
            for (int i = 0; i < CarAndRobotInfo.CarObjs.Length; i++)
            {
                CarAndRobotInfo.CarObjs[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < CarAndRobotInfo.RobotObjs.Length; i++)
            {
                CarAndRobotInfo.RobotObjs[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 坦克选择界面变身
    /// </summary>
    public void SetLongToJiJia()
    {
        // Shows both animators, sends the same form-change state to each, then records the new
        // form. Example: from the default 机甲, both receive 变成龙 (8) and curJiJiaState becomes 龙;
        // the next call sends 变成机甲 (7).
        WDebug.WLog(ColorDebug.橙, "选人界面设置机甲变身");
        jijiaAni.gameObject.SetActive(true);
        baWangLongAni.gameObject.SetActive(true);
        if (curJiJiaState == LongShenState.机甲)
        {
            SetLongShenAniState(false, State.变成龙);
            SetLongShenAniState(true, State.变成龙);
            curJiJiaState = LongShenState.龙;
        }
        else
        {
            SetLongShenAniState(false, State.变成机甲);
            SetLongShenAniState(true, State.变成机甲);
            curJiJiaState = LongShenState.机甲;
        }
    }

    /// <summary>
    /// 龙神机甲选人界面专用，设置不同形态的机甲动画
    /// </summary>
    public void SetLongShenAniState(bool isLong, State aniState)
    {
        if (isLong)
        {
            baWangLongAni.SetInteger("StateI", (int)aniState);
        }
        else
        {
            jijiaAni.SetInteger("StateI", (int)aniState);
        }
    }

    public void SetSpecialEffect(bool isOpen)
    {
        // penhuoEffect is used without a null check, so only roles with it assigned may call this.
        penhuoEffect.SetActive(isOpen);
    }

    /// <summary>
    /// Leaves only the current form's animator active when the role is disabled, so the next enable
    /// shows that form alone.
    /// </summary>
    private void ResetLongState()
    {
        if (isBaWangLong)
        {
            jijiaAni.gameObject.SetActive(curJiJiaState == LongShenState.机甲);
            baWangLongAni.gameObject.SetActive(curJiJiaState == LongShenState.龙);
        }
    }

    public enum LongShenState
    {
        机甲,
        龙
    }
}
