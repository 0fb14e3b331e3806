/*
 * Defines a special enemy that alternates between an attack window of attackTime seconds and a
 * pause of attackDelayTime seconds. First contact with the player always deals contact damage.
 * Staying in contact keeps dealing it each physics step only while the window is open. After each
 * hit the enemy dies at once if the player is accelerating; otherwise it takes FollowC's collider
 * damage.
 */
using UnityEngine;
public class EliteEnemy : SpecialEnemy
{
    public float attackTime;//攻击时间
    public float attackDelayTime;//攻击间隔时间  
    float curAttackTime;
    float curAttackDelayTime;
    bool BeAttack;
    protected override void SubInit()
    {
        curAttackTime = attackTime;
        // Initialisation starts inside the attack window.
        curAttackDelayTime = 0;
        BeAttack = true;
    }

    protected override void SubUpdate()
    {
        if (BeAttack)//攻击中
        {
            curAttackTime -= Tool.deltaTime;
            if (curAttackTime <= 0)
            {
                BeAttack = false;
                curAttackTime = 0;
                curAttackDelayTime = attackDelayTime;
            }
            return;
        }

        // Overshoot below zero is dropped: with delay 1 and 0.3 s frames the countdown runs 0.7,
        // 0.4, 0.1, -0.2, so the window reopens on the fourth frame.
        curAttackDelayTime -= Tool.deltaTime;
        if (curAttackDelayTime <= 0)
        {
            curAttackDelayTime = 0;
            BeAttack = true;
            curAttackTime = attackTime;
        }
    }
    //碰撞风筝
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isDead)
        {
            AttackBiont(other);
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && !isDead && BeAttack)
        {
            AttackBiont(other);
        }
    }
    void AttackBiont(Collider other)
    {
        Biont biont = other.gameObject.GetComponent<Biont>();
        if (biont != null)
        {
            biont.SetReceiveAttack(attackDamage, Vector3.zero, false, HurtType.NON);
        }
        if (FlyShootModel.self.isAccelerate)
        {
            isDead = true;
            SetDead();
        }
        else
        {
            SetReceiveAttack(FollowC.self.GetColliderDamage(), Vector3.zero, false, HurtType.NON);
        }
    }
}
