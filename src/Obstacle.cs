/*
 * Trap that damages a colliding player Biont by attackDamage, with a cooldown between repeat hits.
 */
using UnityEngine;

/// <summary>
/// 障碍物(陷阱)
/// </summary>
public class Obstacle : ObjectBase
{
    bool BeAttack;

    /// <summary>
    /// 攻击CD
    /// </summary>
    public float attackCD;

    float attackTm;

    protected override void OnInit()
    {
        BeAttack = true;
        attackTm = 0;
    }

    protected override void UpdateLogic()
    {
        //检测时间
        if (!BeAttack && Tool.time >= attackTm)
        {
            // Reopens the hit window once the time stamp set at the last hit has passed.
            BeAttack = true;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // A new contact always hits, even inside the cooldown. Continued contact below hits only
        // when the window is open, e.g. once every second while touching with attackCD 1.
        if (collision.gameObject.layer == Data.self.playerLayer)
        {
            BeAttack = false;
            attackTm = Tool.time + attackCD;
            AttackBiont(collision);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.layer == Data.self.playerLayer)
        {
            if (BeAttack)
            {
                BeAttack = false;
                attackTm = Tool.time + attackCD;
                AttackBiont(collision);
            }
        }
    }

    void AttackBiont(Collision collision)
    {
        Biont biont = collision.gameObject.GetComponent<Biont>();
        if (biont != null)
        {
            biont.SetReceiveAttack(attackDamage, Vector3.zero, false, HurtType.NON, 0, false);
        }
    }
}
