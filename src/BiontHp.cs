/*
 * Screen-space health bar that follows a world entity. setFatherTF binds the entity, height offset
 * and warning ratio, and resets the bar to full. Each Update projects the entity's head point into
 * the UI camera, writes the HP ratio into the bar and flash overlay, and lets a trailing bar
 * shrink toward it in timed steps. When the ratio first reaches the warning threshold, the
 * flashing overlay replaces the white image until setFatherTF resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BiontHp : MonoBehaviour
{
    public Transform HpShowTF;
    public Transform Hp;
    /// <summary>
    /// 血条图【1白数量】【2黄色预警】
    /// </summary>
    public Sprite[] HpSprite;
    public Image HpIma;
    public Image HpMutipleIma;
    public Image FlashIma;
    public float MutipleIntervalTm=0.05f;
    private Transform WorldBiontTF;
    private Biont WorldBiont;
    private float Heigh;
    private float tempFillAmount;   //记录血量
    private float HpMutipleFillAmount;   //记录血量是否需要倍数框内血量
    private float tempMutipleIntervalTm;//时间间隔
    private float warningNum;   //检查预警数值【血量<=warningNum时把血条变成Sprite[1】
    private bool isWarning;     //已经变色
    private bool isStarted;
    private void Start()
    {
        isStarted = true;
        SetInit();
    }
    /// <summary>
    /// 激活事件
    /// </summary>
    private void OnEnable()
    {
        if(isStarted)
            SetInit();
        HpShowTF.gameObject.SetActive(true);
        Hp.gameObject.SetActive(true);
    }
    /// <summary>
    /// 初始化事件
    /// </summary>
    private void SetInit()
    {
        // Gives WorldBiontTF a non-null value before any entity is bound; an already bound target
        // is kept.
        if (WorldBiontTF == null)
            WorldBiontTF = transform;
    }
    /// <summary>
    /// 获取需要追踪的实体
    /// </summary>
    /// <param name="biont">需要血条跟随的实体</param>
    /// <param name="heigh">高度</param>
    public void setFatherTF(Biont biont,float heigh,int maxHp,float warning)
    {
        isWarning = false;
        WorldBiont = biont;
        WorldBiontTF = biont.myTF;
        Heigh = heigh;
        HpIma.fillAmount = 1;   //初始化满血
        HpMutipleIma.fillAmount = 1;    //初始化满血
        HpMutipleFillAmount = 1;    //初始化满血
        HpIma.sprite = HpSprite[0]; //初始化换上白图血条
        warningNum = warning;       //获取预警时间
        FlashIma.gameObject.SetActive(false);    //默认隐藏遮罩图
        HpIma.gameObject.SetActive(true);    //初始化显示白图
    }
    void Update()
    {
        // With no target or no main camera the bar disables itself and stays hidden until
        // re-enabled.
        if (WorldBiontTF == null || Camera.main == null)
        {
            this.transform.gameObject.SetActive(false);
            return;
        }
        if (Data.self.isNonShowHpTF)
        {
            if (HpShowTF.gameObject.activeSelf)
            {
                HpShowTF.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!HpShowTF.gameObject.activeSelf)
            {
                HpShowTF.gameObject.SetActive(true);
            }
        }

        Vector3 result = Vector3.zero;
        // Raises the point by Heigh world units, projects it to screen space with the main camera,
        // then back into the UI camera's world space with z fixed at 1.
        result = Camera.main.WorldToScreenPoint(WorldBiontTF.position + new Vector3(0, Heigh, 0));
        result =UiMgr.self.UICamera.ScreenToWorldPoint(result);
        result.z = 1;
        this.transform.position = result;  //伪3D血条效果
        // Example: curHp 30 of maxHp 120 gives 0.25; with warningNum 0.2 the warning starts at 24
        // HP or less.
        tempFillAmount = (float)WorldBiont.curHp / (float)WorldBiont.maxHp;    //获取最新血量值
        if (!isWarning && tempFillAmount <= warningNum)
        {
            HpIma.sprite = HpSprite[1]; //换上预警血条
            isWarning = true;
            FlashIma.gameObject.SetActive(true);    //显示遮罩图
            HpIma.gameObject.SetActive(false);      //隐藏白图
        }
        if (tempFillAmount != HpIma.fillAmount)
        {
            HpIma.fillAmount = tempFillAmount;
        }
        FlashIma.fillAmount = tempFillAmount;
        showHpMutiple();
    }
    private void showHpMutiple()
    {
        // The trailing bar steps only after MutipleIntervalTm has run out, and each step subtracts
        // a single frame's Tool.deltaTime. At 60 fps with the 0.05 s default, that is a step every
        // three or four frames, about a quarter of the bar per second.
        if (tempMutipleIntervalTm > 0)
        {
            tempMutipleIntervalTm -= Tool.deltaTime;
        }
        else
        {
            if (HpIma.fillAmount < HpMutipleIma.fillAmount)
            {
                HpMutipleFillAmount -= Tool.deltaTime;
                HpMutipleIma.fillAmount = HpMutipleFillAmount;
                tempMutipleIntervalTm = MutipleIntervalTm;
            }
        }
    }
}
