/*
 * Sets up per-level weather and drives its effects over time. A SingleWeather in a scene waits for
 * the player to exist and then rolls one weather type from its rate table. It asks the persistent
 * WeatherMgr singleton to place pooled weather prefabs and switches scene DynamicObjects to that
 * type. Each frame, WeatherMgr blends snow materials along a come curve or respawns falling-leaf
 * effects. When the level object is disabled, HideAllWeather switches the pool off and starts the
 * snow exit curve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SingleWeather : MonoBehaviour
{
    public weatherRateData[] data;
    public int num;
    [CNName("生成位置偏移", false)]
    public Vector3 creatPos = Vector3.zero;
    private bool isCreated;
    public GameObject dynamicObjectParent;
    private DynamicObject[] dynamicObjects;

    private void OnEnable()
    {
        isCreated = false;
        if (dynamicObjectParent!=null) 
        {
            dynamicObjects = dynamicObjectParent.GetComponentsInChildren<DynamicObject>();
        }
    }
    void Update()
    {
        if (!isCreated && Player.self != null)
        {
            isCreated = true;
            creatWeather();
        }
    }
    /// <summary>
    /// Draws a fresh random number for each entry. Entry 0 wins below its rate; entry i wins
    /// between the previous rate and the sum of its rate and the previous one. With rates 0.3 and
    /// 0.5, a first draw of 0.6 fails entry 0 and a second draw of 0.4 picks entry 1. If no entry
    /// wins, no weather is set.
    /// </summary>
    void creatWeather()
    {
        for (int i = 0; i < data.Length; i++)
        {
            float tempRate = UnityEngine.Random.Range(0, 1f);
            if ((tempRate < data[i].rate && i == 0) 
                || ((i > 0 && tempRate < data[i].rate + data[i - 1].rate) 
                && (tempRate > data[i - 1].rate)))
            {
                WeatherMgr.Instance.SetWeather(data[i].type, num, creatPos);
                SetDynamicObjects(data[i].type);
                break;
            }
        }
    }
    /// <summary>
    /// Resets the dynamic objects to Null whether or not the manager still exists.
    /// </summary>
    void OnDisable()
    {
        if (WeatherMgr.Instance != null)
        {
            WeatherMgr.Instance.HideAllWeather();
        }
        SetDynamicObjects(weatherType.Null);
    }

    void SetDynamicObjects(weatherType type)
    {
        if (dynamicObjectParent == null)
        {
            return;
        }
        for (int i = 0; i < dynamicObjects.Length; i++)
        {
            dynamicObjects[i].SetState(type);
        }
    }
}
[Serializable]
public class weatherRateData
{
    public weatherType type;
    public float rate;
}
[Serializable]
public class LeafEffet
{
    [HideInInspector]
    public float leafEffectTime;
    [HideInInspector]
    public GameObject leafEffectObj;
    [CNName("落叶特效屏幕比列 Y轴", false)]
    public float leafEffectPosY;//落叶特效屏幕比列Y
    [CNName("落叶特效出现的间隔", false)]
    public float leafEffectInterval = 10;
    [CNName("落叶特效存在时间", false)]
    public float leafEffectExitTime = 2;
    [CNName("落叶特效屏幕比列Z轴Min", false)]
    public float leafEffectPosZMin = 0.3f;
    [CNName("落叶特效屏幕比列Z轴Max", false)]
    public float leafEffectPosZMax = 0.7f;
}

public class WeatherMgr : MonoBehaviour
{
    public static WeatherMgr Instance;
    public bool isWeather;
    public weatherType curType;//当前模式
    List<GameObject> weatherPool = new List<GameObject>();
    Vector3 weatherFixPos = Vector3.zero;
    [HideInInspector]
    public List<Material> materiaTreelList = new List<Material>();
    public List<Material> materialTextureList = new List<Material>();
    public Shader snowTreeShader;
    public Shader cutoutShader;
    public Shader snowTextureShader;
    public AnimationCurve snowComeCurve;
    public AnimationCurve snowExitCurve;
    public List<LeafEffet> leafEffectListData=new List<LeafEffet>();
    public GameObject leafEffect;
    [CNName("人物的偏移", false)]
    public float leafEfecetDeviation = 10f;
    bool isExitSnow;
    float snowTime;

    /// <summary>
    /// Merges tree materials into the texture list and forces every material onto the snow texture
    /// shader with _Num at 0, so the _MixNum blending later covers trees and ground together.
    /// </summary>
    public void Init()
    {
        isWeather = false;
        curType = weatherType.Null;
        for (int i = 0; i < materiaTreelList.Count; i++)
        {
            materialTextureList.Add(materiaTreelList[i]);
        }

        for (int i = 0; i < materialTextureList.Count; i++)
        {
            if (materialTextureList[i].shader != snowTextureShader)
            {
                materialTextureList[i].shader = snowTextureShader;
            }
            materialTextureList[i].SetFloat("_Num", 0);

        }
        weatherPool.Clear();
    }
    /// <summary>
    /// Marked DontDestroyOnLoad and stored as Instance, so one manager and its pool outlive scene
    /// loads.
    /// </summary>
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        Init();
    }
    void Update()
    {
        if (isWeather)
        {
            StartWeatherEffect();
        }
        if (isExitSnow) 
        {
            DoSnowExit();
        }
    }
    /// <param name="type">类型</param>
    /// <param name="_num">个数</param>
    /// <param name="pos">位置偏移</param>
    public void SetWeather(weatherType type, int _num, Vector3 pos)
    {
        int num = 0;
        GameObject obj = Resources.Load("Weather/" + type.ToString()) as GameObject;

        if (Data.self.endlessMode && CameraMgr.self != null)
        {
            weatherFixPos = new Vector3(0, 0, CameraMgr.self.transform.position.z);
        }
        else
        {
            weatherFixPos = new Vector3(0, 0, GameObject.Find("StartPoint").transform.position.z);
        }

        for (int i = 0; i < weatherPool.Count; i++)
        {
            if (weatherPool[i].name.Contains(obj.name))
            {
                weatherPool[i].SetActive(true);
                weatherPool[i].transform.position = weatherFixPos + new Vector3(0, 0, 100 * num) + pos;
                num += 1;
                if (num >= _num)
                {
                    break;
                }
            }
            else
            {
                weatherPool[i].SetActive(false);
            }
        }

        if (num < _num)
        {
            for (int i = 0; i < _num - num; i++)
            {
                GameObject temporaryWeather = Instantiate(obj);
                temporaryWeather.transform.position = weatherFixPos + new Vector3(0, 0, 100 * (num + i)) + pos;
                weatherPool.Add(temporaryWeather);
            }
        }
        curType = type;
        isWeather = true;
        snowTime = 0;
    }

    void StartWeatherEffect()
    {
        if (Player.self == null)
        {
            return;
        }
        // snowTime counts up from 0, reset by SetWeather, so the come curve is read from its
        // start.
        if (curType == weatherType.Snow)
        {
            snowTime += Tool.deltaTime;
            for (int i = 0; i < materialTextureList.Count; i++)
            {               
                materialTextureList[i].SetFloat("_MixNum", snowComeCurve.Evaluate(snowTime));
            }
        }
        if (curType == weatherType.Leaf)
        {
            for (int i = 0; i < leafEffectListData.Count; i++)
            {
                leafEffectListData[i].leafEffectTime += Tool.deltaTime;
                // An entry fires once its timer passes leafEffectInterval, plus leafEffectExitTime
                // after its object has been created: with 10 and 2 it first fires after 10 s and
                // then about every 12 s.
                if (leafEffectListData[i].leafEffectTime > (leafEffectListData[i].leafEffectInterval+ (leafEffectListData[i].leafEffectObj==null?0: leafEffectListData[i].leafEffectExitTime)))
                {
                    if (leafEffectListData[i].leafEffectObj == null)
                    {
                        leafEffectListData[i].leafEffectObj = Instantiate(leafEffect);
                    }
                    float positionWorldX = 0;
                    Vector3 effectTempPos = new Vector3();
                    int whileLoop = 0;
                    // Tries up to 100 random viewport x ratios between leafEffectPosZMin and
                    // leafEffectPosZMax to find a point whose world z lies outside the player z
                    // plus or minus leafEfecetDeviation. After 100 tries it uses the last point
                    // anyway.
                    do
                    {
                        positionWorldX = UnityEngine.Random.Range(leafEffectListData[i].leafEffectPosZMin, leafEffectListData[i].leafEffectPosZMax);
                        effectTempPos = Camera.main.ViewportToWorldPoint(new Vector3(positionWorldX, leafEffectListData[i].leafEffectPosY, Camera.main.transform.position.x));
                    
                        whileLoop += 1;
                    } while (effectTempPos.z>Player.self.transform.position.z- leafEfecetDeviation && effectTempPos.z < (Player.self.transform.position.z + leafEfecetDeviation) && whileLoop<100);

                    leafEffectListData[i].leafEffectObj.transform.position = effectTempPos;
                    leafEffectListData[i].leafEffectObj.SetActive(true);

                    leafEffectListData[i].leafEffectTime = 0;
                    StartCoroutine(AutoHideObj(leafEffectListData[i].leafEffectObj, leafEffectListData[i].leafEffectExitTime));
                }
            }

        }
        
    }
    /// <summary>
    /// Plays the exit curve from the snowTime that HideAllWeather reset to 0, and stops when the
    /// curve reaches exactly 0; a curve that never hits 0 keeps this running.
    /// </summary>
    void DoSnowExit()
    {
        snowTime += Tool.deltaTime;
        for (int i = 0; i < materialTextureList.Count; i++)
        {
            materialTextureList[i].SetFloat("_MixNum", snowExitCurve.Evaluate(snowTime));
            if (snowExitCurve.Evaluate(snowTime) == 0)
            {
                isExitSnow = false;
                snowTime = 0;
                break;
            }
        }
    }
    IEnumerator AutoHideObj(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        if (obj != null) 
        {
            obj.SetActive(false);
        }
    }
    public void HideAllWeather()//关掉天气
    {
        for (int i = 0; i < weatherPool.Count; i++)
        {
            if (weatherPool[i]!=null && weatherPool[i].activeSelf) 
            {
                weatherPool[i].gameObject.SetActive(false);
            }
            
        }
        // Only snow needs a fade-out, because the material blend stays applied after its pooled
        // objects are hidden.
        if (curType == weatherType.Snow)
        {
            isExitSnow = true;
        }
        curType = weatherType.Null;
        snowTime = 0;
        isWeather = false;
    }

    /// <summary>
    /// Resets _MixNum on the shared materials so the snow blend does not stay on them after the
    /// manager is gone.
    /// </summary>
    public void OnDestroy()
    {
        for (int i = 0; i < materialTextureList.Count; i++)
        {
            materialTextureList[i].SetFloat("_MixNum", 0);
        }

    }

}
