/*
 * Drives the loading screen's bar, percent text and particle marker in two modes. LoadScene loads
 * a named scene and moves the bar after the operation's real progress. SetLoadGamePool switches
 * Update to a per-frame simulated progress that holds at 0.95 while the "Data" scene started by
 * StartLoadPool is still loading. At 1, it opens chapter select. The particle marker follows the
 * fill amount in both modes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelLoading : MonoBehaviour
{
    private Vector3 disPoint;
    private Vector3 initPoint;
    /// <summary>
    /// While true, Update runs LoadGameObjectPool; LoadScene clears it.
    /// </summary>
    private bool beLoadGamePool = false;//场景加载后的对象池加载（关卡数据在此期间完成，游戏场景并不加载）
    public Image progressImg;
    public Text progressNum;
    private float loadprogress = 0f;//完成百分比
    private AsyncOperation SceneAsyncOperation_loadpool;
    public Transform particle_load;
    public Transform particle_end;
    public static PanelLoading Self;

    #region 加载第一次场景
    public void openPanel()
    {
        gameObject.SetActive(true);
        progressImg.fillAmount = 0;
        progressNum.text = "0%";
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        // Closing the panel also clears Data.self.beBtnDisable.
        Data.self.beBtnDisable = false;
    }

    public System.Collections.IEnumerator LoadScene(string sceneStr)
    {
        beLoadGamePool = false;
        yield return StartCoroutine(StartLoadScene(sceneStr));
    }

    public IEnumerator StartLoadScene(string sceneStr)
    {
        float DisplayProgress = 0.0f;
        float ToProgress = 0.0f;
        yield return new WaitForEndOfFrame();

        AsyncOperation SceneAsyncOperation = new AsyncOperation();
        SceneAsyncOperation = SceneManager.LoadSceneAsync(sceneStr);

        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            // The shown value climbs 0.01 per frame toward the reported progress. Reaching 0.9
            // takes about 90 frames even if the load is faster.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
            yield return null;
        }
        ToProgress = 1f;
        // After the operation is done, the bar fills the rest at 0.02 per frame and then closes
        // the panel.
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;
            progressImg.fillAmount = DisplayProgress;
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            yield return null;
        }
        exitPanel();
    }
    private void LoadLevel()//用第一次章节图片加载为假加载
    {
        if (!beLoadGamePool)
            return;
        if (loadprogress <= 0.1f)//达到0.1时无法加载场景 在0.1是假进度
        {
            loadprogress = loadprogress + 0.01f;
        }
        else if (loadprogress <= 0.11f)//达到0.1时无法加载场景 在0.1是假进度
        {
            loadprogress = loadprogress + 0.01f;
        }
        else if (loadprogress <= 0.12f)//达到0.1时无法加载场景 在0.1是假进度
        {
            loadprogress = loadprogress + 0.01f;
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress = loadprogress + 0.01f;//进行真实加载 前提是场景达到0.9f   (加载后敌人以及其他数据)
            if (SceneAsyncOperation_loadpool != null && !SceneAsyncOperation_loadpool.isDone)
            {
                if (loadprogress > 0.95f)//场景尚未加载完时进度停在0.95f
                    loadprogress = 0.95f;
            }
        }
        else if (loadprogress <= 1.0f)//达到100%时执行完毕
        {
            loadprogress = loadprogress + 0.01f;
            if (loadprogress >= 1f)
            {
                exitPanel();
            }
        }
        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";

    }
    #endregion

    #region 角色动态加载对象池完成
    private void Awake()
    {
        // Self is set in Awake, so it exists only after the panel object has been active once.
        Self = this;
    }
    private void OnEnable()
    {
        progressImg.fillAmount = 0;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }


    // Use this for initialization
    void Start()
    {
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        // Both points are read once in Start. The marker's x then runs linearly from start to end
        // with the fill; a fill of 0.5 puts it halfway.
        disPoint = particle_end.position - particle_load.position;
    }

    // Update is called once per frame
    void Update()
    {
        updateParticleLoad();   
        if(beLoadGamePool)
            LoadGameObjectPool();
        else
            LoadLevel();
    }
    private void updateParticleLoad()
    {
        particle_load.position = new Vector3(initPoint.x + disPoint.x * progressImg.fillAmount, particle_load.position.y, particle_load.position.z);
    }
    
    public void SetLoadGamePool()//加载角色动态对象池
    {
        // Resets progress before activation; Update begins advancing it on the next frame.
        beLoadGamePool = true;
        loadprogress = 0f;
        gameObject.SetActive(true);
    }

    private void LoadGameObjectPool()//用第二次章节图片加载 
    {
        if (!beLoadGamePool)
            return;
        if (loadprogress <= 0.1f)//达到0.1时无法加载场景 在0.1是假进度
        {
            loadprogress = loadprogress + 0.01f;
        }
        else if (loadprogress <= 0.11f)//达到0.1时无法加载场景 在0.1是假进度
        {
            loadprogress = loadprogress + 0.01f;
        }
        else if (loadprogress <= 0.12f)//达到0.1时无法加载场景 在0.1是假进度
        {
            loadprogress = loadprogress + 0.01f;
        }
        else if (loadprogress <= 0.95f)
        {
            // Progress advances 0.01 per frame and is pinned at 0.95 while the Data load exists
            // and is unfinished. If StartLoadPool never ran, the operation is null and nothing
            // holds the bar.
            loadprogress = loadprogress + 0.01f;//进行真实加载 前提是场景达到0.9f   (加载后敌人以及其他数据)
            if (SceneAsyncOperation_loadpool != null && !SceneAsyncOperation_loadpool.isDone)
            {
                if (loadprogress > 0.95f)//场景尚未加载完时进度停在0.95f
                    loadprogress = 0.95f;
            }
        }
        else if (loadprogress <= 1.0f)//达到100%时执行完毕
        {
            loadprogress = loadprogress + 0.01f;
            if (loadprogress >= 1f)
            {
                beLoadGamePool = false;
                gameObject.SetActive(false);
                // Needs a GameObject named "ObjectPool" with a Pool component in the loaded
                // scenes.
                Data.self.objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
                PanelSelectChapter.OpenPanel(false);                
            }
        }
        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }


    public System.Collections.IEnumerator StartLoadPool()
    {
        yield return new WaitForEndOfFrame();
        WDebug.WLog("加载Data场景");
        SceneAsyncOperation_loadpool = new AsyncOperation();
        SceneAsyncOperation_loadpool = SceneManager.LoadSceneAsync("Data");
    }
    #endregion

}
