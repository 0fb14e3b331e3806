/*
 * Breakable tableware obstacle that spins and slides toward its local back each frame until
 * broken. Hits from SetReceiveAttack subtract from tablewareHp. At zero or below, or as soon as it
 * touches the player, SetDead marks it dead, plays the break animation and hides the object after
 * disTime seconds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// 餐具物体
/// </summary>
public class Item_Tableware : Biont
{
    /// <summary>
    /// 移动速度
    /// </summary>
    [CNName("移动速度")]
    public float moveSpeed;

    /// <summary>
    /// 旋转速度
    /// </summary>
    [CNName("旋转速度")]
    public float rotateSpeed;

    /// <summary>
    /// 餐具的血量
    /// </summary>
    [CNName("餐具的血量")]
    public int tablewareHp;

    /// <summary>
    /// 盘子碎裂消失时间
    /// </summary>
    [CNName("盘子碎裂消失时间")]
    public float disTime;

    /// <summary>
    /// 自转物体
    /// </summary>
    [CNName("自转物体")]
    public GameObject rotateObj;

    /// <summary>
    /// 盘子动画控制器
    /// </summary>
    [CNName("盘子动画控制器")]
    public Animator panziAni;

    void Awake()
    {
        myTF = transform;

        // Starts vulnerable and alive; both flags come from Biont.
        BeInvincible = false;
        isDead = false;
    }

    void Update()
    {
        //餐具移动
        TablewareMove();
    }

    //餐具移动
    void TablewareMove()
    {
        // Once dead, it stops spinning and moving while the break animation plays.
        if (isDead) return;
        rotateObj.transform.Rotate(Vector3.down, rotateSpeed * Time.deltaTime);
        transform.Translate(Vector3.back * Time.deltaTime * moveSpeed);
    }

    /// <summary>
    /// 中心点
    /// </summary>
    /// <returns></returns>
    public override Vector3 getbodyCenterV3()
    {
        return myTF.position;
    }

    /// <summary>
    /// 仇敌受到玩家攻击
    /// </summary>
    /// <param name="attack">攻击值</param>
    /// <param name="force">攻击力量</param>
    /// <param name="isCrit">是否暴击效果</param>
    /// <param name="hurtType">受击类型</param>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        WDebug.WLog("打到餐具", attack);
        tablewareHp -= attack;
        // Example: tablewareHp 3 hit for 2 twice reaches -1 on the second hit, which starts the
        // break.
        if (tablewareHp <= 0)
        {
            StartCoroutine(SetDead());
        }
    }

    IEnumerator SetDead()
    {
        isDead = true;
        panziAni.Play("碎裂");
        yield return new WaitForSeconds(disTime);
        this.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        //玩家
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            HurtPlayer(other.gameObject.GetComponent<Player>());
        }
    }

    //对玩家造成伤害
    void HurtPlayer(Player player)
    {
        // The player always takes 1 damage with no force, and the plate breaks on the same
        // contact.
        player.SetReceiveAttack(1, Vector3.zero, false, HurtType.Red, 0, false);
        StartCoroutine(SetDead());
    }
}
