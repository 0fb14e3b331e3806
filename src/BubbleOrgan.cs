/*
 * Cycles an effect on for showTm and off for hideTm. While the effect is on, it hurts the player
 * and calls CreateBubble on enemies that touch it. With isLoopAttack off this happens once per
 * trigger entry; with it on, it happens on each stay callback, with player hits spaced by
 * attackCD.
 */
using UnityEngine;

public class BubbleOrgan : MonoBehaviour {

    public GameObject effect;
    public float showTm, hideTm;
    float ctlTm;
    bool isShow;
    public int attackToPlayer;
    public HurtType hurtType;
    public bool isLoopAttack;
    [KV.VisibilityWithBool("isLoopAttack", true)]
    public float attackCD;
    float attackTm;
    bool isCanAttack;

    void Start () {
        isShow = true;
        ctlTm = showTm + Tool.time;
        effect.SetActive(isShow);
        attackTm = 0;
        isCanAttack = true;
        
    }
	
	void Update () {
        if (Tool.time >= ctlTm)
        {
            // isShow still holds the old state here, so a visible effect next waits hideTm and a
            // hidden one waits showTm; with showTm 2 and hideTm 3 it is on for 2 s and off for 3
            // s.
            ctlTm = (isShow ? hideTm : showTm) + Tool.time;

            isShow = !isShow;
            effect.SetActive(isShow);
        }

        // The cooldown is released only while the effect is shown, matching OnTriggerStay, which
        // ignores contact while hidden.
        if (isShow && !isCanAttack && Tool.time >= attackTm)
        {
            isCanAttack = true;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (!isShow || isLoopAttack) return;

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            Player p = other.GetComponent<Player>();
            if (p) p.SetReceiveAttack(attackToPlayer, Vector3.zero, false, HurtType.HardHurt);
        }
        else if(other.gameObject.layer == Data.self.enemyLayer)
        {
            Enemy en = other.gameObject.GetComponent<Enemy>();
            if (en != null)
            {
                en.CreateBubble();
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!isLoopAttack || !isShow) return;

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (!isCanAttack) return;
            Player p = other.GetComponent<Player>();

            if (p)
            {
                isCanAttack = false;
                attackTm = attackCD + Tool.time;
                p.SetReceiveAttack(attackToPlayer, Vector3.zero, false, HurtType.HardHurt);
            }
        }
        else if (other.gameObject.layer == Data.self.enemyLayer)
        {
            Enemy en = other.gameObject.GetComponent<Enemy>();
            if (en != null)
            {
                en.CreateBubble();
            }
        }
    }
}
