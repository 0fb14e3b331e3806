/*
 * Enemy that hurts the player on contact: a trigger entered by an object on the player layer deals
 * a fixed 10 damage to that object's Player component and logs its name.
 */
using UnityEngine;

public class MonsterMaoXianJi : Enemy
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            other.GetComponent<Player>().SetReceiveAttack(10,
                                                  Vector3.zero, false,
                                                  HurtType.Red, 0, false);
            WDebug.WLog("毛线鸡触碰到的物体：" + other.gameObject.name);
        }
    }
}
