/*
 * UI list of partners that shows whether each is owned and how long since its last collection,
 * plus a click handler that collects gold from 3D partners in the scene. Awake creates five slots
 * through UiMgr.CreatPackage, whose callback records each slot's child objects in partnerUIList,
 * and then loads the partner ID list. OnEnable fills the slots by index, so slot i shows
 * partnerIDList[i]. recordPartnerTime keeps one collection time per partner in that same order,
 * and TimeAdd reads it every frame to update the timers. Collecting plays a coin tween effect and
 * refreshes the currency counters.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小伙伴界面
/// </summary>
public class PartnerPanel : MonoBehaviour
{
    #region 变量定义
    public const string PanelName = "PartnerPanel";

    /// <summary>
    /// Indices here match those of partnerUIList and recordPartnerTime.
    /// </summary>
    private List<int> partnerIDList = new List<int>();


    private List<DateTime> recordPartnerTime = new List<DateTime>();

    [CNName("小伙伴子类")]
    public GameObject partnerItem;

    [CNName("小伙伴父类")]
    public Transform partnerParents;

    [Header("小伙伴UI列表")]
    public List<PartnerUI> partnerUIList;

    [CNName("展示金币UI")]
    public Text showCoinUI;

    [CNName("展示钻石UI")]
    public Text ShowDiaUI;

    [CNName("特效展示金币")]
    public GameObject effectCoin;

    [CNName("金币收集位置")]
    public Transform coinMovePos;

    [CNName("钻石收集位置")]
    public Transform diaMovePos;

    [CNName("移动方式")]
    public Ease ease;

    [CNName("移动时间")]
    public float time;
    #endregion


    #region Unity监听

    void Awake()
    {
        CreatPartner();
        GetPartnerIDList();
    }

    void OnEnable()
    {
        UpdateUI();
        ShowCurrencyUI();
    }

    void OnDisable()
    {

    }

    void Update()
    {
        ClickPartner();
        TimeAdd();
    }


    #endregion


    #region 函数说明

    /// <summary>
    /// 生成小伙伴
    /// </summary>
    private void CreatPartner()
    {
        // Starts at slot 0 and creates 5 slots. The other numeric arguments match the ones
        // UpdateUI passes to FixPackage and CreatPackage.
        UiMgr.self.CreatPackage(partnerItem, partnerParents, 0, 5, 1, 0.5f, 450, "Partner_", CreatCallBack
            );


    }

    /// <summary>
    /// 创建回调
    /// </summary>
    private void CreatCallBack(GameObject child, int posIndx)
    {
        // Expects the slot prefab to have PartnerMask, PartnerName, PartnerIcon and PartnerTime
        // children. Find returns null for a missing one, and the access that follows throws.
        PartnerUI partnerUI = new PartnerUI();
        partnerUI.partnerObj = child;
        partnerUI.mask = child.transform.Find("PartnerMask").gameObject;
        partnerUI.partnerNameUI = child.transform.Find("PartnerName").GetComponent<Text>();
        partnerUI.partnerIconUI = child.transform.Find("PartnerIcon").GetComponent<Image>();
        partnerUI.partnerTimeUI = child.transform.Find("PartnerTime").GetComponent<Text>();
        partnerUIList.Add(partnerUI);
    }


    private void GetPartnerIDList()
    {
        partnerIDList = MyDataSup.GetPartnerIDList(UDataSupport.Instance);

    }

    /// <summary>
    /// 更新UI
    /// </summary>
    private void UpdateUI()
    {
        // Rebuilt on every refresh. One entry is added per partner, in slot order.
        recordPartnerTime.Clear();


        WDebug.WLog(partnerIDList.Count);
        //确认数量
        if (partnerIDList.Count <= partnerUIList.Count)
        {
            // Slots past the ID count are hidden. Unowned partners show the mask and hide their
            // timer.
            for (int i = 0; i < partnerUIList.Count; i++)
            {
                partnerUIList[i].partnerObj.SetActive(i < partnerIDList.Count);

                if (i < partnerIDList.Count)
                {
                    partnerUIList[i].mask.SetActive(!MyDataSup.IsGetThisPartenr(UDataSupport.Instance, partnerIDList[i]));
                    partnerUIList[i].partnerNameUI.text = MyDataSup.GatPartnerName(UDataSupport.Instance, partnerIDList[i]);
                    partnerUIList[i].partnerIconUI.sprite = UiMgr.self.GetPartnerIcon(MyDataSup.GetPatnerIcon(UDataSupport.Instance, partnerIDList[i]));
                    partnerUIList[i].partnerTimeUI.gameObject.SetActive(MyDataSup.IsGetThisPartenr(UDataSupport.Instance, partnerIDList[i]));

                    //获取并记录
                    if (MyDataSup.IsGetThisPartenr(UDataSupport.Instance, partnerIDList[i]))
                    {
                        WDebug.WLog("显示时间：" + partnerIDList.Count);
                        recordPartnerTime.Add(MyDataSup.GetPartnerTime(UDataSupport.Instance, partnerIDList[i]));
                        partnerUIList[i].partnerTimeUI.text = WTimeManager.GetReduceTimeFormat(WTimeManager.GetReduceTime(recordPartnerTime[i], DateTime.Now));
                    }
                    else
                    {
                        // The placeholder keeps recordPartnerTime index i lined up with
                        // partnerIDList even for partners not yet owned.
                        recordPartnerTime.Add(default(DateTime));
                    }


                }

            }
            UiMgr.self.FixPackage(partnerParents, partnerParents.childCount, 1, 0.5f, 450);


        }
        else
        {
            //数量不够就重新添加
            UiMgr.self.CreatPackage(partnerItem, partnerParents, partnerUIList.Count, partnerIDList.Count - partnerUIList.Count,
                1, 0.5f, 450, "Partner_", CreatCallBack
             );
            // With 7 IDs and 5 slots, the CreatPackage call above adds 2 slots from index 5, and
            // this second call then fills them.
            UpdateUI();
        }
    }

    /// <summary>
    /// 点击小伙伴
    /// </summary>
    public void ClickPartner()
    {
        //鼠标左键点击
        if (Input.GetMouseButtonDown(0))
        {
            // The ray goes from Camera.main through the cursor on a left-button press. A hit
            // without a Partner component gives null, which CollectCoin ignores.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            //射线生成
            if (Physics.Raycast(ray, out hit))
            {
                WDebug.WLog("右键点击目标:" + hit.transform.name);
                CollectCoin(hit.transform.GetComponent<Partner>());
            }
        }
    }


    private void CollectCoin(Partner par)
    {
        if (par != null)
        {
            // IsCanClick requires at least one minute since the partner's curTime.
            if (par.IsCanClick())
            {
                par.CollectCoin();
                // Subtracting 2001 turns the partner ID into the list index, so ID 2003 updates
                // recordPartnerTime[2]. The new time is read from the store after
                // Partner.CollectCoin has reset it.
                recordPartnerTime[par.curPartnerID - 2001] = MyDataSup.GetPartnerTime(UDataSupport.Instance, par.curPartnerID);
                CollectCoinEffect(par);
                ShowCurrencyUI();
            }


        }
    }

    /// <summary>
    /// 收集时的特效展示
    /// </summary>
    /// <param name="par"></param>
    private void CollectCoinEffect(Partner par)
    {
        // Ten coins spawn from the object pool within ±1 unit on each axis around the coin marker.
        // They fly to coinMovePos over time seconds with the set ease and go back to the pool when
        // the tween completes.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Data.self.objectPool.SetSpawn(effectCoin, par.showCoinObj.transform.position +
                new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)),
                par.transform.rotation);
            go.transform.DOMove(coinMovePos.position,time).SetEase(ease).OnComplete(
                () => { Pool.SetRecycleOrDestroy(go); }
                );
        }
    }

    //实时更新时间
    public void TimeAdd()
    {

        // Runs every frame. Unowned slots keep their hidden timer text unchanged.
        for (int i = 0; i < partnerIDList.Count; i++)
        {
            if (MyDataSup.IsGetThisPartenr(UDataSupport.Instance, partnerIDList[i]))
            {
                partnerUIList[i].partnerTimeUI.text = WTimeManager.GetReduceTimeFormat(WTimeManager.GetReduceTime(recordPartnerTime[i], DateTime.Now));
            }
        }
    }

    /// <summary>
    /// Marks the partner owned, shows its 3D model through PartnerPort and redraws the list.
    /// </summary>
    public void TextGetPartner(int partnerID)
    {
        MyDataSup.SetGetPartner(UDataSupport.Instance, partnerID);
        PartnerPort.self.ShowPartner(partnerID);
        UpdateUI();
    }

    /// <summary>
    /// 显示货币数量
    /// </summary>
    private void ShowCurrencyUI()
    {
        // The TB and HC item counts go into the two currency texts.
        showCoinUI.text = LItemManager.Instance.GetItem(EItemType.TB).Count + "";
        ShowDiaUI.text = LItemManager.Instance.GetItem(EItemType.HC).Count + "";
    }

    /// <summary>
    /// Hides this panel and the 3D partner scene, then reopens PanelSelectTank with all four flags
    /// false.
    /// </summary>
    public void ClosePanel()
    {
        UiMgr.self.HidePanel(PanelName);
        PartnerPort.self.SetPartnerScene(false);



        PanelSelectTank.OpenPanel(false, false, false, false);
    }

    #endregion



    [Serializable]
    public class PartnerUI
    {
        public GameObject partnerObj;
        public GameObject mask;
        public Image partnerIconUI;
        public Text partnerNameUI;
        public Text partnerTimeUI;
    }




}
