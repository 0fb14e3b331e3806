/*
 * Runs a startup loading screen as a state machine stepped once per frame from Update. loadState
 * goes from 0 to 1 to 2 through two intro animations, each advancing when its animator's
 * normalized time reaches 1. State 3 then shows the progress bar, and state 4 fills it by a fixed
 * step per frame. Near the end of the fill it loads UIScene asynchronously, survives the scene
 * change, and destroys itself once loading finishes. The intro plays only on first launch,
 * remembered through PlayerPrefs, unless ShowAniAgain is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// loading界面初始化模块
/// </summary>
public class Init : MonoBehaviour
{

    public Transform animation1TF;
    public Transform animation2TF;
    public Transform progress;
    public Animator animation1;
    public Animator animation2;

    public AnimatorStateInfo curAnimatorState;
    int loadState = 0;
    public Transform btnBack;
    private bool beShowAnimation = false;


    public Image progaressIma;
    /// <summary>
    /// Starts at 0.05, which Start shows as 5%.
    /// </summary>
    private float DisplayProgress = 0.05f;
    public Text ProgressText;

    #region 进度条粒子系统
    public Transform particle_load;
    public Transform particle_end;
    Vector3 disPoint;
    Vector3 initPoint;
    public Transform progressparticle;
    #endregion

    public bool ShowAniAgain;

    // Use this for initialization
    void Start()
    {
        // DontDestroyOnLoad keeps this object alive when LoadGame replaces the scene, so the
        // coroutine can finish and Destroy it afterwards.
        DontDestroyOnLoad(gameObject);
        // Any stored value other than "1", including a missing key, counts as not yet shown, so
        // the intro plays and "1" is then stored.
        beShowAnimation = PlayerPrefs.GetString("beShowAnimation") == "1" ? true : false;
        if (!beShowAnimation || ShowAniAgain)
        {
            animation1TF.gameObject.SetActive(true);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
            beShowAnimation = true;
            PlayerPrefs.SetString("beShowAnimation", beShowAnimation ? "1" : "0");
            loadState = 0;
        }
        else
        {
            animation1TF.gameObject.SetActive(false);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(true);
            // Returning players skip straight to state 3, which hides the back button and starts
            // the fill.
            loadState = 3;
        }
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        // Only the x part of this offset is used, to slide the particle along the bar.
        disPoint = particle_end.position - particle_load.position;

        //开机播放主界面背景音
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        progaressIma.fillAmount = DisplayProgress;
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }

    // Update is called once per frame
    void Update()
    {
        LoadAni();
    }
    private void LoadAni()
    {
        switch (loadState)
        {
            case 0://打开第一段动画
                animation1TF.gameObject.SetActive(true);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(false);
                loadState = 1;
                break;

            case 1://第一段动画结束时开启第二段动画
                // Layer 0 is read each frame; normalizedTime reaches 1 when the first pass of the
                // current state has finished.
                curAnimatorState = animation1.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1)
                {
                    loadState = 2;
                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(true);
                    progress.gameObject.SetActive(false);
                }
                break;

            case 2:
                curAnimatorState = animation2.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1)
                {
                    loadState = 3;
                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(false);
                    progress.gameObject.SetActive(true);
                }
                break;

            // BtnBack jumps here from any state, cutting the intro short.
            case 3:
                //打开加载游戏的进度条
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(false);
                loadState = 4;
                break;

            case 4:
                // Trace: from 0.05 the value gains 0.01 per frame for about 93 frames. Once it is
                // above 0.97 but not above 0.98, the scene load starts and the extra 0.01 lifts it
                // over 0.98. After that neither branch runs again, so LoadGame starts only once.
                if (DisplayProgress <= 0.97f)
                {
                    DisplayProgress += 0.01f;
                }
                else if (DisplayProgress <= 0.98f)
                {
                    StartCoroutine(LoadGame());
                    DisplayProgress += 0.01f;
                }

                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                break;
        }
        // Runs in every state, so the particle follows the fill even while the intro plays.
        updateParticleLoad();
    }

    private AsyncOperation SceneAsyncOperation;

    IEnumerator LoadGame()
    {
        WDebug.WLog(ColorDebug.黄, "加载UIScene_LoadGame");
        SceneAsyncOperation = SceneManager.LoadSceneAsync("UIScene");
        yield return SceneAsyncOperation;
        // The yield on the stored operation means the object is destroyed only after the new scene
        // has loaded.
        Destroy(gameObject);
    }
    IEnumerator InitGame()
    {
        float DisplayProgress = 0f;
        float ToProgress = 0f;

        yield return new WaitForEndOfFrame();
        WDebug.WLog(ColorDebug.黄, "加载UIScene_InitGame");
        SceneAsyncOperation = SceneManager.LoadSceneAsync("UIScene");
        while (SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            while (DisplayProgress < ToProgress)
            {

                DisplayProgress += .01f;
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                yield return null;
            }

        }
        ToProgress = 1.0f;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += .01f;
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
            yield return null;
        }
        gameObject.SetActive(false);
        yield return null;

    }
    public void BtnBack()
    {
        // Setting state 3 skips whatever intro step is running; state 3 then hides this button.
        loadState = 3;
    }

    /// <summary>
    /// 更新加载的粒子坐标属性
    /// </summary>
    void updateParticleLoad()
    {
        // x is interpolated from the start point by the fill: with fillAmount 0.5 the particle
        // sits halfway to particle_end along x. y and z keep their current values.
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount,
                                                progressparticle.position.y,
                                                progressparticle.position.z);
    }
}
