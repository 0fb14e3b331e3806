/*
 * Drives a pooled bullet along a BulletMovePath and damages the enemy or flying enemy it touches.
 * On each enable it fixes its damage, starts the path, snaps its x to FollowC.self, and records
 * its x distance from the main camera for later visibility checks. Awake caches the starting
 * rotations, and OnDisable restores them so a reused instance starts from the same orientation.
 */
using UnityEngine;

public class FlyShootBullet : MonoBehaviour {

    public Transform bulletTF;

    public GameObject DeadEffect;

    public HurtType hurtt;

    private int attackDamage;

    [CNName ("子弹移动路径", false)]
    public BulletMovePath movePath;

    Transform thisTF;
    float distanceCamera;

    Quaternion localRotation;
    Vector3 eulerAngles;

    public bool isSelfDamege;
    [KV.VisibilityWithBool ("isSelfDamege", false)]
    public int damageBase;

    [KV.VisibilityWithBool ("isSelfDamege", false)]
    public int damageAddWithLevel;

    void Awake () {
        thisTF = transform;
        localRotation = bulletTF.localRotation;
        eulerAngles = thisTF.eulerAngles;
    }

    void OnEnable () {
        // With isSelfDamege set, damage comes from FollowC's own GetDamage; otherwise the plane
        // level scales the base, so base 5, add 2 and level 3 give 5 + 2 * 3 = 11.
        if (isSelfDamege) {
            FollowC follow = FollowC.self;
            if (follow) {
                attackDamage = follow.GetDamage ();
            }
        } else {
            int level = GameDataSave.GetLevel (RoleType.T_Plane, FollowC.self.id);
            attackDamage = damageBase + damageAddWithLevel * level;
        }

        movePath.SetStartMove (thisTF, null);
        thisTF.position = new Vector3 (FollowC.self.myTF.position.x, thisTF.position.y, thisTF.position.z);
        distanceCamera = Mathf.Abs (thisTF.position.x - Camera.main.transform.position.x);
    }

    void Update () {
        if (movePath != null) {
            movePath.Update ();
        }
    }

    void OnDisable () {
        if (bulletTF) {
            bulletTF.localRotation = localRotation;
        }
        thisTF.eulerAngles = eulerAngles;
    }

    void OnTriggerEnter (Collider other) {

        // Hits are ignored while Tool.CheckInCamera fails for the distance recorded at enable.
        if (!Tool.CheckInCamera (thisTF, distanceCamera))
            return;
        if (other.CompareTag ("Enemy") || other.CompareTag ("FlyEnemy")) {
                ObjectBase bioTemp = other.gameObject.GetComponent<ObjectBase> ();
            if (bioTemp != null) {
                AddBulletEffect (bioTemp);
                // A NON hurt type is overwritten with Red on this instance, so later uses of the
                // pooled bullet keep Red.
                if (hurtt == HurtType.NON)
                {
                    hurtt = HurtType.Red;
                }
                bioTemp.SetReceiveAttack (attackDamage, Vector3.zero, false,hurtt,0f,false);
            }
            // Any enemy-tagged contact recycles the bullet, even one without an ObjectBase.
            Pool.SetRecycleOrDestroy (this.gameObject);
        }

    }

    //攻击后添加效果
    void AddBulletEffect (ObjectBase tfobj) {
        if (DeadEffect) {
            Vector3 effectPos = thisTF.position;
            effectPos = tfobj.GetDamagePosition (thisTF.position);
            GameObject effect = Data.self.objectPool.SetSpawn (DeadEffect, effectPos, Quaternion.identity);
            effect.SetActive (true);
        }
    }
}
