/*
 * Hitting an enemy-layer object that has an Enemy component calls CreateBubble, and level-scaled
 * hard-hurt damage is dealt only when that call returns false.
 */
using UnityEngine;

public class BubbleBullet : MonoBehaviour {

    public int damageBase = 1;

    public int damageAddWithLevel = 1;


    void OnTriggerEnter (Collider other) {
        if (other.gameObject.layer == Data.self.enemyLayer) {
            Enemy enemy_temp = other.gameObject.GetComponent<Enemy> ();
            if (enemy_temp) {
                if (!enemy_temp.CreateBubble ()) {
                    int level = GameDataSave.GetLevel (RoleType.T_Tank, Player.self.id);
                    // With the defaults, tank level 3 gives 1 + 1 * 3 = 4.
                    int demage = damageBase + damageAddWithLevel * level;
                    enemy_temp.SetReceiveAttack (demage, Vector3.zero, false, HurtType.HardHurt, 0f, false);
                }
            }
        }
    }
}
