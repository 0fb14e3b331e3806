/*
 * Base projectile that damages bionts on trigger contact. OnEnable works out this shot's damage
 * from selfType: player shots scale the player's current attack by a random percent band, while
 * support-plane, FollowC and other shots add a per-level bonus to Damage. Subclasses can override
 * Update, LateUpdate, IsFront and SetHitTargetBiont. This class only records the target and
 * handles the trigger hit. When an object on the enemy layer is hit, the bullet applies its
 * damage, may spawn a pooled destroy effect at the recorded target, and deactivates itself so the
 * pool can reuse it.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

using KV;

public class FlyBullet : MonoBehaviour {

    public SelfType selfType;
    public bool isAutoDestroy;
    [VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    /// <summary>
    /// Absolute deadline in Tool.time, set in OnEnable to autoDestroyDelayTime plus the current
    /// time. This class only sets it.
    /// </summary>
    protected float curAutoDestroyDelayTime;
    public int Damage;
    public int DamageAddWithLevel;
    public float moveSpeed;
    public float acceleration;

    public Transform spriteTF;

    protected Transform myTF;
    protected bool isCirticl;
    protected float curMoveSpeed;
    protected int curAttack;

    protected LayerMask curLayMask;
    protected Biont HitBiont;
    protected Biont HitTargetBiont;
    protected RaycastHit Hit;
    public bool isPenetrateTarget;

    public GameObject destroyEffectObj;
    public GameObject hitBiontEffectObj;

    public AudioClip bornAC;
    public AudioClip hitBiontAC;

    private void Awake() {
        myTF = transform;
    }

    void Start() {
        // Player-side types (Player, FollowT, FollowC, SupportPlane) take the enemy mask, and
        // Enemy takes the player mask. The mask is set once in Start, so it does not follow later
        // changes to selfType.
        if (selfType == SelfType.Player || selfType == SelfType.FollowT || selfType == SelfType.FollowC || selfType == SelfType.SupportPlane) {
            curLayMask = Data.self.enemyLayerMask;
        } else if (selfType == SelfType.Enemy) {
            curLayMask = Data.self.playerLayerMask;
        }
    }
    protected virtual void OnEnable() {
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        curMoveSpeed = moveSpeed;
        if (selfType == SelfType.Player) {
            // Example: curAttack 100 with percents 0.8 and 1.2 gives a float in [80, 120],
            // truncated to int. Any roll above 100 marks the shot critical.
            curAttack = (int)UnityEngine.Random.Range(
                Player.self.curAttack * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent,
                Player.self.curAttack * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            isCirticl = curAttack > Player.self.curAttack;
        } else if (selfType == SelfType.SupportPlane) {
            // Support-plane damage grows with the tank level of the current player. For example,
            // Damage 10, DamageAddWithLevel 2 and level 5 give 20.
            curAttack = Damage + DamageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Tank, Data.self.curPlayerI);
        } else if (selfType == SelfType.FollowC) {
            curAttack = Damage + DamageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
        } else {
            curAttack = Damage + DamageAddWithLevel * Data.self.GetChapterLv();
            isCirticl = false;
        }

        if (bornAC != null)
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
    }

    protected virtual void Update() {
    }

    protected virtual void LateUpdate() {
    }

    public virtual void SetHitTargetBiont(Biont biont) {
        HitTargetBiont = biont;
    }

    /// <summary>
    /// For player shots, true when the auto-attack target lies within myTFWidth of the player's
    /// body centre along x (when isPlayerTrunX is set) or along z. Every other selfType returns
    /// false.
    /// </summary>
    protected virtual bool IsFront() {
        if (selfType == SelfType.Player) {
            if (Data.self.isPlayerTrunX) {
                return Mathf.Abs(Player.self.AutoAttackEnemy.bodyCenterV3.x - Player.self.bodyCenterV3.x) <= Player.self.myTFWidth;
            } else {
                return Mathf.Abs(Player.self.AutoAttackEnemy.bodyCenterV3.z - Player.self.bodyCenterV3.z) <= Player.self.myTFWidth;
            }
        }
        return false;
    }

    protected virtual void OnDisable() {
        // Resets the sprite's local rotation so a pooled bullet starts unrotated when reused.
        if (spriteTF) {
            spriteTF.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }

    /// <summary>
    /// With isFollowTarget the bullet looks at shootPos from its own position. Otherwise the
    /// direction runs from the player's position to shootPos, wherever the bullet sits.
    /// </summary>
    public void SetDir(Vector3 shootPos, bool isFollowTarget = false) {
        if (isFollowTarget) {
            transform.LookAt(shootPos);
        } else {
            myTF.rotation = Quaternion.LookRotation(shootPos - Player.self.myTF.position);
        }
    }

    private void OnTriggerEnter(Collider other) {
        // Only non-enemy shots react, and only to enemy-layer objects. Dead or Biont-less
        // colliders are ignored and the bullet keeps flying.
        if (selfType != SelfType.Enemy && other.gameObject.layer == Data.self.enemyLayer) {
            Biont tempBiont = other.gameObject.GetComponent<Biont>();
            if (tempBiont == null || tempBiont.isDead)
                return;
            tempBiont.SetReceiveAttack(curAttack
            , Vector3.zero
            , false
            , HurtType.NON
            , 0
            , false);
            // The effect goes at the target given through SetHitTargetBiont, not at the collider
            // that was hit. It is skipped when no target was set.
            if (HitTargetBiont != null) {
                Vector3 effectPos = HitTargetBiont.GetShootTarPos();
                if (destroyEffectObj) {
                    GameObject effectObj = Data.self.objectPool.SetSpawn(destroyEffectObj, effectPos, Quaternion.identity, null, true);
                }
            }
            // Deactivating instead of destroying leaves the bullet for the pool; OnDisable then
            // resets the sprite.
            gameObject.SetActive(false);
        }
    }

    public enum SelfType {
        Player,
        Enemy,
        FollowT,
        FollowC,
        SupportPlane,
    }
}
