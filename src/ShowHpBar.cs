using UnityEngine;
/// <summary>
/// Per-unit settings and handle for a pooled BiontHp bar.
/// </summary>
[System.Serializable]
public class ShowHpBar
{
    [System.NonSerialized]
    public GameObject MyHPTF;   //血条
    [System.NonSerialized]
    public BiontHp bh;  //血条脚本用于获取组件
    public float hpBarHeight = 10;  //血条在界面的高度
    public float ShowTime = 2;  //不受攻击消失时间【-1为不消失】
    [Range(0,1)]
    public float HpWarningNum = 0.2f;   //[0~1而为血量百分比预估]【血量<=HpWarningNum时把血条变成Sprite[1】
    private float showTime;    //定时器

    /// <summary>
    /// 初始化血条
    /// </summary>
    /// <param name="biont">实体</param>
    /// <param name="maxHp">最大血量</param>
    public void OnInit(Biont biont, int maxHp)
    {
        if (MyHPTF == null || bh == null)
        {
            //实例化血条
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, biont.bodyCenterV3, Quaternion.identity, null, true);
            //获取组件
            bh = MyHPTF.GetComponent<BiontHp>();
        }       
        //初始化血条
        bh.setFatherTF(biont, hpBarHeight,maxHp,HpWarningNum);
        // Overrides setFatherTF: the sprite at index 1 is used from the start and the bar stays
        // hidden until ChangeBloodBar.
        bh.HpIma.sprite = bh.HpSprite[1];
        bh.HpMutipleIma.gameObject.SetActive(false);
        bh.FlashIma.gameObject.SetActive(false);
        bh.Hp.gameObject.SetActive(false);
    }
    /// <summary>
    /// 受到攻击后切换血条显示
    /// </summary>
    public void ChangeBloodBar()
    {
        if (bh)
        {
            bh.Hp.gameObject.SetActive(true);
            showTime = Time.time;
        }
    }
    /// <summary>
    /// 出生后消失血条
    /// </summary>
    public void SetBloodDisappear()
    {
        if (bh)
        {
            bh.Hp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更新血条显示事件
    /// </summary>
    public void UpdateBloodBar()
    {
        // A ShowTime of -1 keeps the bar shown after a hit. Otherwise it hides ShowTime seconds
        // after the last hit; showTime stays 0 until the first hit.
        if (showTime != 0 && Time.time - showTime >= ShowTime && ShowTime != -1)
        {
            if (MyHPTF && bh)
            {
                bh.Hp.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 销毁事件
    /// </summary>
    public void SetDispose()
    {
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        // Cleared even when the object is already gone, so the next OnInit spawns again.
        MyHPTF = null;
        bh = null;
    }
}
