/*
 * 3D partner model that builds up gold over time and pays it out when the player collects it.
 * curTime holds the last collection time from MyDataSup, and Update shows the coin marker once a
 * full minute has passed since then. CollectCoin turns elapsed whole minutes into gold, caps the
 * amount at the partner's limit and resets the stored time. InitPartnerData sets the ID and
 * per-minute rate that Start and CollectCoin read.
 */
using System;
using UnityEngine;

/// <summary>
/// 小伙伴功能
/// </summary>
public class Partner : MonoBehaviour
{
    public static Partner self;
    #region 变量定义
    [CNName("小伙伴ID")]
    public int curPartnerID;

    [CNName("小伙伴名称")]
    public string partnerName;

    [CNName("小伙伴一分钟获得的金币")]
    public int getCoinInTime;

    [CNName("小伙伴生成位置")]
    public Vector3 partnerCreatPos;

    private DateTime curTime;

    [CNName("可收集时显示的金币")]
    public GameObject showCoinObj;
    #endregion


    #region Unity监听

    void Awake()
    {
        self = this;
    }

    void Start()
    {
        curTime = MyDataSup.GetPartnerTime(UDataSupport.Instance, curPartnerID);
    }

    void Update()
    {
        CheckShowCoin();
    }
    #endregion

    #region 函数说明
    /// <summary>
    /// 收集金币
    /// </summary>
    public void CollectCoin()
    {
        // The marker is hidden even when less than a minute has passed and nothing is paid.
        showCoinObj.SetActive(false);

        // Only whole minutes count. For example, 1 day 2 hours 5 minutes 40 seconds gives 1440 +
        // 120 + 5 = 1565 minutes, which at 3 coins per minute is 4695 gold before the cap.
        TimeSpan t = MyDataSup.GetPartnerTimeReduce(UDataSupport.Instance, curPartnerID);

        //转换成分钟
        int m = t.Days * 24 * 60 + t.Hours * 60 + t.Minutes;

        //计算出获得金币
        int getCoin = m * getCoinInTime;


        //超过上限只记作上限
        if (getCoin > MyDataSup.GetPatnerCoinLimit(UDataSupport.Instance, curPartnerID))
        {
            getCoin = MyDataSup.GetPatnerCoinLimit(UDataSupport.Instance, curPartnerID);
        }

        // Under one minute the stored time is not reset, so the accrued seconds carry over to the
        // next collection.
        if (m >= 1)
        {
            //获得的金币加入进去
            LItemManager.Instance.AddItem((int)GItemType.Gold, getCoin);
			WDebug.WLog("总的分钟数："+m);

            MyDataSup.SetPartnerGetCoinTime(UDataSupport.Instance, curPartnerID);
            curTime = MyDataSup.GetPartnerTime(UDataSupport.Instance, curPartnerID);


        }
        else
        {
            WDebug.WLog("收集时间还未达到一分钟无法收集金币");
        }
    }

    /// <summary>
    /// 初始化小伙伴数据
    /// </summary>
    public void InitPartnerData(int partID)
    {
        curPartnerID = partID;
        partnerName = MyDataSup.GatPartnerName(UDataSupport.Instance, partID);
        getCoinInTime = MyDataSup.GetPartnerCoinInTime(UDataSupport.Instance, partID);
        transform.localPosition = partnerCreatPos;
        transform.localScale=Vector3.one;
        transform.localEulerAngles=Vector3.zero;
    }

    #endregion


    #region Private
    /// <summary>
    /// 检查是否该显示金币
    /// </summary>
    void CheckShowCoin()
    {
        // Runs every frame against curTime, which CollectCoin refreshes after paying.
        showCoinObj.SetActive(WTimeManager.GetReduceTime(curTime, DateTime.Now).TotalMinutes >= 1);
    }

    public bool IsCanClick()
    {
        return WTimeManager.GetReduceTime(curTime, DateTime.Now).TotalMinutes >= 1 ? true : false;
    }

    #endregion


}
