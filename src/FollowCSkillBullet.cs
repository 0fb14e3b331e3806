/*
 * Missile fired by the FollowC skill. On enable it locks onto FollowC's current shoot target,
 * turns to face left if FollowC does, and works out a pitch correction. It then drops skilldowndis
 * units, lights its trails, pitches toward the target over fixDis of z travel, and steers straight
 * at the target while accelerating. With no usable target it flies straight ahead with the same
 * acceleration. It explodes on trigger contact with the locked target, or within 3 units of
 * FollowC's current target in y and z.
 */
using UnityEngine;
using UnityEngine.Events;

public class FollowCSkillBullet : MonoBehaviour {
    public int hurtval;
    public int attacksadd;
    public float movedownspeed;
    public float skilldowndis;
    public GameObject missileParticle;
    public GameObject missileParticletuowei;
    public GameObject PlaneSkillBomParticle;
    public HurtType hurttype;
    public bool isSetDeadLine;
    public float a;
    float speedUpTime;
    GameObject bulletobj;
    bool isfinshdown;
    Vector3 missileBornPos;
    Transform thisTF;
    Biont tarobj;
    float fixDis;
    bool isFixOver;
    float scale;
    float tarAng;
    public AudioClip AttackAudioClip;
    private Vector3 dir;
    private float leang;
    private bool isNoTarget;
    /// <summary>
    /// Inspector damage captured in Awake, so the level bonus added in OnEnable builds on the base
    /// and does not compound across pooled reuses.
    /// </summary>
    private int baseHurtval;
    void Awake() {
        thisTF = transform;
        scale = 0.3f;
        baseHurtval = hurtval;
    }
    void OnEnable() {
        leang = 0f;
        speedUpTime = 0;
        fixDis = 0;
        tarAng = 0;
        missileBornPos = thisTF.position;
        isfinshdown = false;
        isFixOver = false;
        isNoTarget = false;
        if (FollowC.self) {
            tarobj = FollowC.self.existShootBiont;
            if (!tarobj || tarobj.BeInvincible) {
                // With no target, or an invincible one, the missile flies straight from the next
                // frame.
                isNoTarget = true;
                return;
            }
            Vector3 tarPos = tarobj.GetShootTarPos();
            if (tarPos == Vector3.zero) {
                isNoTarget = true;
                return;
            }
            dir = Vector3.forward;
            if (FollowC.self.IsToLeft) {
                dir = -dir;
                transform.Rotate(Vector3.up * 180);
                leang = 180f;
            }

            if (tarobj && !tarobj.isDead) {
                // fixDis is the scaled z distance. A target 20 units ahead on z with scale 0.3
                // gives 6, so the pitch correction ends after 6 units of z travel.
                fixDis = Mathf.Abs((tarPos.z - thisTF.position.z)* scale);
                Vector3 vec3 = tarPos - thisTF.position;
                // Negated when the target is above, because a negative x rotation tilts the nose
                // up in Unity.
                tarAng = Vector3.Angle(vec3, dir);

                if (tarPos.y - thisTF.position.y > 0) {
                    tarAng = -tarAng;
                }
            }
            else {
                isNoTarget = true;
                if (FollowC.self.IsToLeft) {
                    tarAng = 180;
                }
            }

            missileParticle.SetActive(false);
            missileParticletuowei.SetActive(false);
            int level = GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
            // For example, base 100, level 4 and attacksadd 25 give 200.
            hurtval = baseHurtval + level * attacksadd;
            
        }
    }

    void Update() {
        if (isNoTarget) {
            // Speed grows linearly with time since ignition. With a = 2, 1.5 s after ignition the
            // missile moves 300 units per second.
            thisTF.Translate(thisTF.forward * a * 100 * (Time.time - speedUpTime) * Tool.deltaTime, Space.World);
        }
        else {
            if (!isfinshdown) {
                MoveDown();
            }
            else {
                AtShoot();
                MoveFoward();
            }

        }
    }

    void MoveDown() {
        if (!isfinshdown) {
            thisTF.Translate(Vector3.down * movedownspeed * Tool.deltaTime);
            // Both heights are truncated to int. For example, a missile born at y 10.7 with
            // skilldowndis 3 ends its drop once y truncates to 7 or less.
            if ((int)thisTF.position.y <= ((int)missileBornPos.y - skilldowndis)) {
                speedUpTime = Time.time;

                missileParticle.SetActive(true);
                missileParticletuowei.SetActive(true);
                isfinshdown = true;
            }
        }
    }
    void MoveFoward() {
        if (!isFixOver) {
            Missilefix();
        }
        else {
            // Losing the target mid-flight switches the missile to straight flight for the rest of
            // its life.
            if (!MoveTotar()) {
                isNoTarget = true;
                return;
            }
        }
        thisTF.Translate(Vector3.forward * a * 100 * (Time.time - speedUpTime) * Tool.deltaTime);
    }

    /// <summary>
    /// 对导弹面朝敌人的方向进行一定角度的修正
    /// </summary>
    void Missilefix() {
        if (fixDis == 0) {
            return;
        }
        float nowPos = thisTF.position.z;
        // Pitch grows in proportion to z travelled, so halfway through fixDis the missile has half
        // of tarAng. leang keeps the yaw of a left-facing missile.
        thisTF.localEulerAngles = new Vector3(tarAng * Mathf.Abs(nowPos - missileBornPos.z) / fixDis, leang, 0);
        if (Mathf.Abs(nowPos - missileBornPos.z) >= Mathf.Abs(fixDis)) {
            isFixOver = true;
        }
    }
    /// <summary>
    /// 对敌人的追踪修正
    /// </summary>
    /// <returns></returns>
    bool MoveTotar() {
        if (tarobj == null || tarobj.BeInvincible) {
            return false;
        }
        Vector3 tarPos = tarobj.GetShootTarPos();
        if (tarPos == Vector3.zero) {
            return false;
        }
        if (tarobj && !tarobj.isDead) {
            thisTF.rotation = Quaternion.LookRotation(tarPos - thisTF.position);
            return true;
        }
        return false;
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == Data.self.enemyLayer) {
            // Only contact with the locked target counts; other enemies it passes through are
            // unaffected.
            if (tarobj && other.GetComponent<Biont>() == tarobj && !tarobj.isDead) {
                bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null, true);
                if (bulletobj) {
                    bulletobj.transform.position = transform.position;
                    bulletobj.SetActive(true);
                    if (AttackAudioClip) {
                        SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                    }
                }

                if (other.gameObject.GetComponent<Biont>() != null) {
                    other.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval, new Vector3(0, 0, 10), false, HurtType.HardHurt, 5, isSetDeadLine);
                }

                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }

    void AtShoot() {
        if (FollowC.self && FollowC.self.existShootBiont) {
            Biont tempBiont = FollowC.self.existShootBiont;
            if (!tempBiont) {
                return;
            }
            Vector3 tarPos = tempBiont.GetShootTarPos();
            if (tarPos == Vector3.zero) {
                return;
            }
            // This proximity check uses FollowC's current target, which may not be the locked one.
            // A NON hurt type becomes HardHurt and stays that way on this pooled object.
            if (Mathf.Abs(thisTF.position.z - tarPos.z) <= 3) {
                if (Mathf.Abs(thisTF.position.y - tarPos.y) <= 3) {
                    bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null, true);
                    if (bulletobj) {
                        bulletobj.transform.position = transform.position;
                        bulletobj.SetActive(true);
                        if (AttackAudioClip) {
                            SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                        }
                    }
                    if (hurttype == HurtType.NON) {
                        hurttype = HurtType.HardHurt;
                    }
                    tempBiont.SetReceiveAttack(hurtval, new Vector3(0, 0, 10), false, hurttype, 5, isSetDeadLine);
                    Pool.SetRecycleOrDestroy(gameObject);
                }
            }
        }
    }
}
