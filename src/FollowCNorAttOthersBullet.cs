/*
 * Bullet whose speed and damage are set in code after spawning. Each frame it moves forward and
 * raycasts one frame's travel ahead. When the ray hits an enemy-layer object, it deals Red damage
 * and returns to the pool.
 */
using UnityEngine;
using UnityEngine.Events;

public class FollowCNorAttOthersBullet : MonoBehaviour {
    bool isgetpos;
    [System.NonSerialized]
    public float attackspeed;
    [System.NonSerialized]
    public int hurtval;
    RaycastHit Hit;
    void Update() {
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
        if (Physics.Raycast(transform.position,transform.forward, out Hit, attackspeed * Tool.deltaTime)) {
            if (Hit.transform != null && Hit.transform.gameObject.layer == Data.self.enemyLayer) {
                Hit.transform.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval, Vector3.zero, false, HurtType.Red, 0, false);
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }

}
