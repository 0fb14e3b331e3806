/*
 * Straight-flying bullet fired by FollowC. Its damage is read from FollowC once per enable, and
 * SetDir aims it from FollowC's position toward a point. Each frame it advances and measures its
 * distance to FollowC's current shoot target. When close enough, it applies damage, spawns a
 * pooled effect and returns to the pool.
 */
using UnityEngine;
using UnityEngine.Events;

public class FollowCBullet : MonoBehaviour {
    public float attackspeed;
    private int hurtVal;
    private Transform thisTF;
    public GameObject bulleteffect;
    public HurtType hurtt;
    void Awake() {
        thisTF = transform;
    }

    void OnEnable() {
        FollowC tempSelf = FollowC.self;
        if (tempSelf) {
            // With no FollowC, hurtVal keeps whatever value it last had.
            hurtVal = tempSelf.GetDamage();
        }
    }

    public void SetDir(Vector3 shootPos) {
        thisTF.rotation = Quaternion.LookRotation(shootPos - FollowC.self.myTF.position);
    }

    void Update() {
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
        CheckAttack();
    }
    private void CheckAttack() {
        // Hits are tested only against FollowC's current target, not against anything else the
        // bullet passes.
        if (FollowC.self && FollowC.self.existShootBiont) {
            Biont tempBiont = FollowC.self.existShootBiont;
            if (!tempBiont) {
                return;
            }
            Vector3 tarPos = tempBiont.GetShootTarPos();
            if (tarPos == Vector3.zero) {
                return;
            }
            CapsuleCollider tempColl = tempBiont.GetCapsuleCollider();
            float distance = tempColl == null ? tempBiont.attackDistance : tempColl.radius;
            if(CheckBullet(tarPos, distance)) {
                AddBulletEffect(tempBiont);
                if (hurtt == HurtType.NON) {
                    hurtt = HurtType.Red;
                }
                tempBiont.SetReceiveAttack(hurtVal, Vector3.zero, false, hurtt, 0, false);
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }

    //判断是否击中目标
    private bool CheckBullet(Vector3 tarPos, float minDistance) {
        float distance = Vector3.Distance(thisTF.position, tarPos);
        // The hit radius scales with per-frame travel. At speed 40 and 0.02 s a frame the radius
        // is 40×0.02×2.5 = 2 units, wider than the 0.8-unit step.
        return distance < attackspeed * Tool.deltaTime * 2.5f;
    }

    void AddBulletEffect(Biont tfobj) {
        if (!tfobj) {
            return;
        }
        Vector3 bulletEffectPos = tfobj.GetShootTarPos();
        if (bulletEffectPos == Vector3.zero) {
            return;
        }
        if (bulleteffect) {
            GameObject downMist = Data.self.objectPool.SetSpawn(bulleteffect, bulletEffectPos, Quaternion.identity, null, true);
            if (downMist) {
                downMist.SetActive(true);
            }
        }
    }
}
