/*
 * Reports startup steps to a fixed HTTP endpoint and marks each step as sent for the current app
 * version so it is not sent again. Awake restores version, app id, channel id and device id from
 * PlayerPrefs. If any of these is missing, it starts ReadConfig to read ids from a config file
 * packed in the Android package, and asks Android for the version code and device id. SendStep
 * skips steps already marked in PlayerPrefs. Send posts the current fields as a form and marks the
 * step only when the request returns no error, so a failed step can be sent by a later call.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class StepLoggerManager : MonoBehaviour
{
    /// <summary>
    /// Static lock object taken by both ReadConfig and Send.
    /// </summary>
    private static object lockObj = new object();
    private int version;//版本
    public string appId = "-1";// 游戏ID
    private string channelId = "0";//渠道ID
    private string imei = string.Empty;




    private static StepLoggerManager _instance;

    /// <summary>
    /// Resolves the instance lazily: it first looks for an existing component in the scene,
    /// otherwise it creates a new GameObject that is kept across scene loads.
    /// </summary>
    public static StepLoggerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StepLoggerManager>();
                if (_instance == null)
                {
                    GameObject o = new GameObject("StepLoggerManager");
                    DontDestroyOnLoad(o);
                    _instance = o.AddComponent<StepLoggerManager>();
                }
            }
            return _instance;
        }
    }

    IEnumerator ReadConfig()
    {
        lock (lockObj)
        {
            bool isStandAlone = true;
            // Reads an asset from inside the APK through the jar:file scheme. A load error means
            // this standalone file is absent, and the SDK config file is tried instead with
            // different key names.
            WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/cha.chg");
            yield return www;
            if (!string.IsNullOrEmpty(www.error))//如果为sdk模式
            {
                www = new WWW("jar:file://" + Application.dataPath + "!/assets/ltsdk_res/config.txt");//SDK打包的路径，马的换了目录。
                isStandAlone = false;
                yield return www;
            }
            // If both loads fail, appId and channelId keep the values read in Awake.
            if (string.IsNullOrEmpty(www.error))
            {
                StreamReader reader = null;
                MemoryStream stream = null;
                try
                {
                    // Any read error falls into the empty catch below, leaving the values found
                    // before it.
                    stream = new MemoryStream(www.bytes);
                    reader = new StreamReader(stream);
                    string content = string.Empty;
                    while ((content = reader.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(content))
                        {
                            if (isStandAlone)
                            {
                                if (content.StartsWith("gameId"))
                                {
                                    // Backslashes are stripped, then the part after the first '='
                                    // becomes the value. For example, gameId=12 sets appId to
                                    // "12". A line without '=' leaves the field unchanged.
                                    content = content.Replace("\\", string.Empty);
                                    string[] kv = content.Split('=');
                                    if (kv.Length > 1) appId = kv[1];
                                }else if (content.StartsWith("channelId"))
                                {
                                    content = content.Replace("\\", string.Empty);
                                    string[] kv = content.Split('=');
                                    if (kv.Length > 1) channelId = kv[1];
                                }
                            }
                            else
                            {
                                // The SDK config uses the lt_appid and lt_channelid keys for the
                                // same two fields.
                                if (content.StartsWith("lt_appid"))
                                {
                                    content = content.Replace("\\", string.Empty);
                                    string[] kv = content.Split('=');
                                    if (kv.Length > 1) appId = kv[1];
                                }
                                else if (content.StartsWith("lt_channelid"))
                                {
                                    content = content.Replace("\\", string.Empty);
                                    string[] kv = content.Split('=');
                                    if (kv.Length > 1) channelId = kv[1];
                                }
                            }
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
        }
    }

    void Awake()
    {
        // Replaces any instance that the Instance getter already set, and keeps this object alive
        // across scene loads.
        _instance = this;
        DontDestroyOnLoad(this.gameObject);
        string versionPP = PlayerPrefs.GetString("version", "0");//获得版本号

        // A missing or non-numeric stored version parses as 0, which triggers the lookups below.
        int.TryParse(versionPP, out version);

        appId = PlayerPrefs.GetString("appId", string.Empty);
        channelId = PlayerPrefs.GetString(string.Empty, string.Empty);
        imei = PlayerPrefs.GetString("imei", string.Empty);

        // Any missing value triggers the refresh. ReadConfig runs as a coroutine, so appId and
        // channelId may still be unset while the Android lookups below run.
        if (version <= 0 || string.IsNullOrEmpty(channelId) ||
             string.IsNullOrEmpty(imei) || string.IsNullOrEmpty(appId))
        {
            base.StartCoroutine(ReadConfig());

            try
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");
                            if (pm != null)
                            {
                                string packageName = jo.Call<string>("getPackageName");

                                WDebug.WLog("获取当前版本_1", version, packageName);

                                // Takes versionCode from the PackageManager's package info for
                                // this app, overriding the stored version.
                                version = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, 0).Get<int>("versionCode");


                                WDebug.WLog("获取当前版本_2", version, packageName);
                                
                            }


                            AndroidJavaObject nm = jo.Call<AndroidJavaObject>("getSystemService", "phone");
                            if (nm != null)
                            {

                                WDebug.WLog("获取当前imei_1", imei);
                                // If getDeviceId gives back null or an empty string, the fallback
                                // below uses SystemInfo.deviceUniqueIdentifier.
                                imei = nm.Call<string>("getDeviceId");


                            }

                            //获取设备唯一标识符
                            if (string.IsNullOrEmpty(imei))//还为空
                            {
                                //用别的
                                imei = SystemInfo.deviceUniqueIdentifier;

                                WDebug.WLog("获取当前imei_2", imei);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing Java call is logged, and the fields keep the values gathered before
                // it.
                Debug.LogError("get versionCode error:" + ex.Message);
            }
        }
    }

    /// <summary>
    /// 数据上传服务器
    /// </summary>
    /// <param name="step"></param>
    public void SendStep(int step)
    {
        
        // Only steps already confirmed as sent are skipped; a step whose request is still in
        // flight is not tracked here.
        if (!IsStepSend(step))
        {
            base.StartCoroutine(Send(step));
        }
    }

    IEnumerator Send(int step)
    {

        lock (lockObj)
        {
            WWWForm form = new WWWForm();
            form.AddField("versionCode", version);
            form.AddField("app_id", appId);
            form.AddField("channel_id", channelId);
            form.AddField("imei", imei);
            form.AddField("type", step);
            form.AddField("mobile", SystemInfo.deviceModel);
            form.AddField("ram", SystemInfo.systemMemorySize);

            var www = new WWW("http://stats.example:8100/game/addInitLog", form);
            yield return www;

            // A failed request leaves the step unmarked, so a later SendStep call sends it again.
            if (string.IsNullOrEmpty(www.error))//如果链接没有错误信息，
            {
                SaveStepSaved(step);
                WDebug.WLog("发送日志", step + "=>" + www.text);
            }
        }
    }

    /// <summary>
    /// 保存已发送的步骤，下次不再上传
    /// </summary>
    /// <param name="step"></param>
    void SaveStepSaved(int step)
    {
        // The key joins step and version as text; for example, step 3 with version 12 gives
        // Step_Logger_312, so after a version change every step counts as unsent.
        PlayerPrefs.SetInt("Step_Logger_"+step + version, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 判断步骤是否已发送过
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    bool IsStepSend(int step)
    {
        return PlayerPrefs.GetInt("Step_Logger_" + step + version, 0) == 1;
    }
}
