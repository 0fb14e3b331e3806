/*
 * Sets the soldier's StateI from KingSoldierState. Normal state changes are dropped once the boss
 * is dead. SetDead writes 死亡 (3) directly, so it still works after isDead is set, and it reparents
 * the soldier under the boss.
 */
using UnityEngine;

public class MonsterKingSoldier : MonoBehaviour
{
    //玩具国王
    public static MonsterKingSoldier self;
    [CNName("玩具国王士兵动画控制器")]
    public Animator kingSoldierAni;

    public enum KingSoldierState
    {
        待机=0,
        扔炸弹,
        嘲讽,
        死亡,
    }

    // Use this for initialization
    void Awake()
    {
        self = this;
    }

    public void SetAniState(KingSoldierState state)
    {
        if (BossKingOfTool.self.isDead)
        {
            return;
        }
        kingSoldierAni.SetInteger("StateI", (int)state);
    }
    public void SetDead()
    {
        transform.SetParent(BossKingOfTool.self.transform);
        kingSoldierAni.SetInteger("StateI", 3);
    }
    
}
