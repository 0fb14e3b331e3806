/*
 * Drives the startup screen, which plays a comic or shows a loading bar and then loads UIScene.
 * Start decides whether the comic runs. loadState stays 0, which LoadAni ignores, until BtnBack or
 * the comic's last page sets it to 1. State 1 shows the bar and moves to 2, where UIScene loads
 * asynchronously and UpdateLoad moves the bar each frame. When the load completes, the screen
 * hides itself and wires the loaded scene's pools and panels into global state before opening the
 * main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// loading界面初始化模块
/// </summary>
public class InitGame : MonoBehaviour
{
    /// <summary>
    /// Also written by SiGeMoveAni on the last comic page; -1 marks loading as finished and matches
    /// no case.
    /// </summary>
    [NonSerialized]
    public int loadState = 0;
    [CNName("四格动画")]
    public GameObject siGeAni;//四格动画
    #region 基本属性
    public Transform progress;
    private bool beShowAnimation = false;
    public Transform btnBack;
    bool beCanClick;//延迟2秒后才能点击
    #endregion

    #region 加载条
    public Image progaressIma;
    private float DisplayProgress = 0.05f;
    public Text ProgressText;
    public Transform particle_load;
    public Transform particle_end;
    Vector3 disPoint;
    Vector3 initPoint;
    public Transform progressparticle;
    #endregion

    public bool ShowAniAgain;

    private AsyncOperation SceneAsyncOperation;
    private bool beUpdateLoad;
    private bool beLoadUiScene;//uiscene是否加载完毕
    private bool beStartLoadUiScene;//是否开始加载uiscene
    private bool beLoadClear;
    private bool beStartLoadClear;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        beCanClick = false;
        StartCoroutine(beClickDelay());
        // Runs in Awake so isOriresolution is already updated when Start reads it.
        AutoScale();
    }
    private void OnDisable()
    {
    }
    // Use this for initialization
    void Start()
    {
        beShowAnimation = PlayerPrefs.GetString("beShowAnimation") == "1" ? true : false;
        StepLoggerManager.Instance.SendStep(2);
        // The comic plays only on first launch or with ShowAniAgain, and only while
        // UiMgr.self.isOriresolution is true, which AutoScale clears for screens narrower than
        // 16:9.
        if ((!beShowAnimation || ShowAniAgain) && UiMgr.self.isOriresolution)//显示四格动画
        {
            siGeAni.SetActive(true);
            progress.gameObject.SetActive(false);
            beShowAnimation = true;
            PlayerPrefs.SetString("beShowAnimation", beShowAnimation ? "1" : "0");
        }
        else
        {
            progress.gameObject.SetActive(true);
            loadState = 1;
            beUpdateLoad = false;
            StartCoroutine(BeUpdateLoad());
        }
        // Only the x part of this offset is used, to place the particle along the bar.
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        disPoint = particle_end.position - particle_load.position;

        //开机播放主界面背景音
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        progaressIma.fillAmount = DisplayProgress;
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }

    IEnumerator beClickDelay()
    {
        yield return new WaitForSeconds(2f);
        beCanClick = true;
    }

    IEnumerator BeUpdateLoad()
    {
        yield return new WaitForSeconds(1.5f);
        beUpdateLoad = true;
    }

    // Update is called once per frame
    void Update()
    {
        LoadAni();
    }

    #region 加载进度
    private void LoadAni()
    {
        switch (loadState)
        {
            case 1://开始加载进度
                progress.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(false);
                loadState = 2;
                StepLoggerManager.Instance.SendStep(3);
                break;
            case 2:
                if (!beStartLoadUiScene)
                {
                    // StartCoroutine runs LoadGame up to its first yield at once, so
                    // SceneAsyncOperation is already assigned when UpdateLoad reads it below in
                    // the same frame. The flag keeps the load from starting twice.
                    StartCoroutine(LoadGame("UIScene"));
                    beStartLoadUiScene = true;
                }
                UpdateLoad();
                break;
        }
    }

    /// <summary>
    /// 更新加载进度
    /// </summary>
    void UpdateLoad()
    {
        // The bar jumps up to the real progress when it is behind and otherwise creeps ahead by
        // 0.001 per frame. For example, with 0.5 reported for 100 frames the bar reaches 0.6.
        if (SceneAsyncOperation.progress < 1)
        {
            if (DisplayProgress < SceneAsyncOperation.progress)
            {
                DisplayProgress = SceneAsyncOperation.progress;
            }
            else
            {
                if (SceneAsyncOperation.progress != 1)
                {
                    DisplayProgress += 0.001f;
                }
            }
        }
        else
        {
            // Load done: -1 stops LoadAni, and deactivating this object ends further Update calls,
            // though the rest of this block still runs.
            beLoadUiScene = true;
            loadState = -1;

            gameObject.SetActive(false);
            Data.self.uiPool = GameObject.Find("UiPool").GetComponent<Pool>();
            // With worldPositionStays false, the pool keeps its local position, rotation and scale
            // when it moves under the UI canvas.
            Data.self.uiPool.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            Data.self.pathPool = GameObject.Find("PathPool").GetComponent<Pool>();
            Data.self.objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
            // PanelTeach may be absent from the canvas; its self is set only when it is found.
            Transform uiPanelTeach = UiMgr.self.uiCanvas.transform.Find("PanelTeach");
            if (uiPanelTeach)
            {
                PanelTeach.self = uiPanelTeach.GetComponent<PanelTeach>();
            }
            PanelMainMenu.OpenPanel();          
        }
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
        progaressIma.fillAmount = DisplayProgress;
        updateParticleLoad();
    }

    IEnumerator LoadGame(string name_scene)
    {
        SceneAsyncOperation = SceneManager.LoadSceneAsync(name_scene);
        yield return SceneAsyncOperation;
    }

    public void BtnBack()
    {
        // Clicks in the first two seconds after Awake are ignored.
        if (beCanClick == false)
        {
            return;
        }
        siGeAni.SetActive(false);
        // Hiding the comic also stops its page animations through SiGeMoveAni.OnDisable, and state
        // 1 takes over.
        loadState = 1;
        beUpdateLoad = true;
    }
    #endregion

    #region  自动进度条填充

    /// <summary>
    /// 更新加载的粒子坐标属性
    /// </summary>
    void updateParticleLoad()
    {
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount,
                                                progressparticle.position.y,
                                                progressparticle.position.z);
    }


    #endregion

    #region 自适应方法
    void AutoScale()
    {
        float widthOriginal = 960f;
        float heightOriginal = 540f;
        float width = 0f;
        float height = 0f;
        width = Screen.width;
        height = Screen.height;
        // The target aspect is 960/540, about 1.78. A 1024×768 screen gives 1.33, so
        // isOriresolution is cleared, while wider screens leave it unchanged.
        float xScaleSize = widthOriginal / heightOriginal;
        float yScaleSize = width / height;
        if (yScaleSize < xScaleSize)
        {        
            UiMgr.self.isOriresolution = false;
        }

    }
    #endregion
}
