/*
 * Runs a projectile aimed at the player in one of three BulletType modes. 垃圾 and 蛋 are thrown on a
 * DOTween parabola: OnEnable splits MoveTm between a rise of MoveDistanceY and a fall to the
 * target's height while moving horizontally toward it, FixedUpdate keeps the bullet facing the
 * landing point, and touching the scene or the player ends the throw. 毒气 stays in place as a cloud
 * that hurts the player layer on entry and every hurtInterval inside, then recycles after
 * exitTime. isMove blocks a second launch until OnDisable clears it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PigShoeBullet : MonoBehaviour {
    public enum BulletType {
        毒气,
        垃圾,
        蛋
    }
    public BulletType type;
    Transform target;
    //产生的效果
    public GameObject DeadEffect;
    //死亡音效
    public AudioClip DeadAudioClip;
    //产生音效
    public AudioClip bornAudioClip;
    float DistanceToTarget;
    bool isMove;
    //临时速度
    float tempSpeed;

    public float exitTime = 2f;
    public float MoveSpeed;

    public int baseDamage;
    public int addDamage;
    int curDamage;
    //伤害间隔
    public float hurtInterval;
    float hurtTime;

    public int shootAngle;
    public float MoveDistanceY;
    //投射时间
    public float MoveTm;
    //追踪修正偏移量
    public Vector3 fixPos;
    Vector3 targetPos;

    public HurtType hurtType;

    void OnEnable () {
        target = Player.self.transform;

        // Stops tweens left over from a previous use of this pooled object before new ones start.
        transform.DOKill (false);

        tempSpeed = MoveSpeed;

        // When the player does not turn on X, the bullet's local x is set to the player's x, so
        // the throw runs along z only.
        if (!Data.self.isPlayerTrunX) {
            //2.5d固定Y
            Tool.SetLocalPositionX (transform, target.position.x);
        }

        // Chapter level 2 with base 10 and add 5 gives 10 + 2 * 5 = 15.
        curDamage = baseDamage + Data.self.GetChapterLv () * addDamage;
        if (bornAudioClip) {
            SoundEffectMgr.self.SetPlayEffectAC (bornAudioClip);
        }

        //判断阻止反复调用
        if (isMove) {
            return;
        }

        if (type == BulletType.垃圾 || type == BulletType.蛋) {
            targetPos = target.position;
            isMove = true;
            //抛物线(上->下)
            float t1 = MoveTm * (MoveDistanceY / (transform.position.y + 2f * MoveDistanceY - targetPos.y)); ;
            float t2 = MoveTm * (MoveDistanceY + transform.position.y - targetPos.y) / (transform.position.y + 2f * MoveDistanceY - targetPos.y);

            // The fall starts only after the rise completes, and OutQuad then InQuad easing makes
            // the bullet slow toward the peak and speed up on the way down.
            transform.DOMoveY (transform.position.y + MoveDistanceY, t1).SetEase (Ease.OutQuad).OnComplete (() => {
                transform.DOMoveY (targetPos.y, t2).SetEase (Ease.InQuad);
            });
            if (Data.self.isPlayerTrunX) {
                transform.DOMoveX (targetPos.x, MoveTm);
            } else {
                transform.DOMoveZ (targetPos.z, MoveTm);
            }
        } else if (type == BulletType.毒气) {
            StartCoroutine (ShootGas ());
        }

    }

    public void SetTarget (Transform tar) {
        target = tar;
    }

    void FixedUpdate () {
        if (type == BulletType.垃圾 || type == BulletType.蛋) {
            transform.LookAt (targetPos);
        }
    }

    IEnumerator ShootGarbage () {
        Vector3 targetPos = target.position;
        DistanceToTarget = Vector3.Distance (transform.position + fixPos, targetPos);
        while (isMove) {
            transform.LookAt (targetPos);
            float progress;
            // progress runs from 1 at launch toward 0 near the target, so the extra pitch on top
            // of LookAt shrinks from shootAngle toward zero, clamped to 42 degrees.
            progress = Mathf.Min (1, Vector3.Distance (transform.position + fixPos, targetPos) / DistanceToTarget);
            float angle = progress * shootAngle;
            transform.rotation = transform.rotation * Quaternion.Euler (Mathf.Clamp (-angle, -42f, 42f), 0, 0);

            float currentDist = Vector3.Distance (transform.position + fixPos, target.position);
            if (currentDist < 0.5f) {
                isMove = false;
            }

            // The step is capped at the remaining distance so the bullet does not pass the target.
            transform.Translate (Vector3.forward * Mathf.Min (tempSpeed * Time.deltaTime, currentDist));

            yield return null;
        }

    }

    IEnumerator ShootGas () {
        yield return new WaitForSeconds (exitTime);
        Pool.SetRecycleOrDestroy (this.gameObject);
    }

    void OnTriggerEnter (Collider other) {

        if (type == BulletType.垃圾 || type == BulletType.蛋) {
            if (other.gameObject.layer == Data.self.sceneLayer) {
                if(DeadEffect != null){
                    Data.self.objectPool.SetSpawn (DeadEffect, transform.position, Quaternion.identity);
                }
                Pool.SetRecycleOrDestroy (this.gameObject);
                if (DeadAudioClip) {
                    SoundEffectMgr.self.SetPlayEffectAC (DeadAudioClip);
                }
            }
            if (other.gameObject.layer == Data.self.playerLayer) {
                Biont bt = other.GetComponent<Biont> ();
                if (bt != null) {
                    bt.SetReceiveAttack (curDamage, Vector3.zero, false, hurtType,0f,false);
                }
                if (DeadEffect != null) {
                    Data.self.objectPool.SetSpawn (DeadEffect, transform.position, Quaternion.identity);
                }
                if (DeadAudioClip) {
                    SoundEffectMgr.self.SetPlayEffectAC (DeadAudioClip);
                }
                Pool.SetRecycleOrDestroy (this.gameObject);
            }
        } else if (type == BulletType.毒气) {
            if (other.gameObject.layer == Data.self.playerLayer) {
                hurtTime = 0f;
                Biont bt = other.GetComponent<Biont> ();
                if (bt != null) {
                    if (other.gameObject == Player.self.gameObject) {
                        // Damage lands 0.6 seconds after entry, and the player object takes half,
                        // so 15 becomes 7 through integer division.
                        Tool.SetCoroutine (this, () => {
                            bt.SetReceiveAttack (curDamage / 2, Vector3.zero, false, hurtType,0f,false);
                        }, 0.6f);
                    } else {
                        Tool.SetCoroutine (this, () => {
                            bt.SetReceiveAttack (curDamage, Vector3.zero, false, hurtType,0f,false);
                        }, 0.6f);
                    }
                }
            }
        }
    }
    void OnTriggerStay (Collider other) {
        if (other.gameObject.layer == Data.self.playerLayer) {
            // hurtTime grows on each stay call while the player layer is inside; once it reaches
            // hurtInterval, the next call deals damage and restarts the count.
            if (hurtTime < hurtInterval) {
                hurtTime += Tool.deltaTime;
            } else {
                hurtTime = 0f;
                Biont bt = other.GetComponent<Biont> ();
                if (bt != null) {
                    if (other.gameObject == Player.self.gameObject) {

                        bt.SetReceiveAttack (curDamage / 2, Vector3.zero, false, HurtType.NON, 0f, false);

                    } else
                        bt.SetReceiveAttack (curDamage, Vector3.zero, false, HurtType.NON, 0f, false);
                }
            }
        }
    }

    void OnTriggerExit (Collider other) {
        if (other.gameObject.layer == Data.self.playerLayer && type == BulletType.毒气) {
            hurtTime = 0f;
        }
    }

    /// <summary>
    /// Clearing isMove here lets the next pooled enable launch again.
    /// </summary>
    void OnDisable () {
        isMove = false;
        transform.DOKill (false);
    }
}
