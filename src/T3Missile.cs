/*
 * Missile that climbs along its own forward axis at StartFlySpeed until it is within 0.5 of its
 * enable-time height plus FlyHeight. It then turns toward TargetPos with a DOTween rotation, waits
 * its stop delay, and flies straight at EndFlySpeed. The target comes either from an outside
 * SetTarget call or, with BeTrackerTarget, from a random on-screen enemy that it marks through
 * BeTrackered, which steers other tracking missiles elsewhere. It is recycled when it leaves the
 * camera's Z view. It deals damage only to the enemy it picked itself, and releases the mark on a
 * hit or on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class T3Missile : MonoBehaviour
{

    public GameObject DeadEffect;
    public AudioClip DeadAudioClip;
    public float FlyHeight;
    public float StartFlySpeed;
    public float EndFlySpeed;
    public float rotateTm;
    public float stopDelayTM;
    public int damage;
    public int damageAddWithLevel;
    public HurtType hurtType;
    public float debuffTm;
    public bool isSetDeadLine;
    public bool BeTrackerTarget;
    private float tempFlyHigh;
    private Transform MyTF;
    public Vector3 TargetPos;
    private bool beShowDeadAudioClip = true;

    private bool isFindTarget;
    private bool isRotate;
    private bool isSetTarget;
    private float curStopDelyTM;
    private int damageValue;

    private static int Index = 0;
    private Biont TargetEnemy;

    void Awake()
    {
        MyTF = this.transform;
    }

    void OnEnable()
    {
        isFindTarget = false;
        isRotate = false;
        isSetTarget = false;
        curStopDelyTM = stopDelayTM;

        // The cruise height is read when the object is enabled. It is the Y at that moment plus
        // FlyHeight.
        tempFlyHigh = this.MyTF.position.y + this.FlyHeight;
        beShowDeadAudioClip = true;

        // Damage grows with the tank's level. For example, damage 10, damageAddWithLevel 5 and
        // level 3 give 25.
        damageValue = damage + damageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Tank, Data.self.curPlayerI);
    }

    void OnDisable()
    {
        if (TargetEnemy)
        {
            // Releasing the mark lets other tracking missiles choose this enemy again.
            TargetEnemy.BeTrackered = false;
        }
        TargetEnemy = null;
    }

    public void SetStopDelayTM(float stoptm)
    {
        // The new value overwrites the inspector field, so the pooled instance keeps using it for
        // later launches too.
        this.stopDelayTM = stoptm;
        this.curStopDelyTM = stopDelayTM;
    }

    public void SetTarget(Vector3 target, int index)
    {
        this.TargetPos = target;
        this.isSetTarget = true;
        Index = 0;
    }

    void AimTarget()
    {
        // With no target (a zero vector) the missile turns to 0 or 180 degrees about X, depending
        // on which way the player faces.
        float Angle = Player.self.isLookRight ? 0 : 180;
        if (this.TargetPos != Vector3.zero)
        {
            // The tilt about X is the angle between world forward and the target direction,
            // negated when the target is level with or above the missile. For example, a target
            // straight above gives -90, which points the nose up.
            Angle = Vector3.Angle(Vector3.forward, this.TargetPos - MyTF.position);

            Angle = TargetPos.y >= MyTF.position.y ? -Angle : Angle;
        }
        DG.Tweening.ShortcutExtensions.DORotate(this.MyTF, new Vector3(Angle, 0, 0), rotateTm).OnComplete(() =>
        {
            isRotate = true;
        });
    }

    void Update()
    {
        if (!CameraMgr.self.IsInCameraViewZ(MyTF.position.z))
        {
            Pool.SetRecycleOrDestroy(this.gameObject);
        }

        if (!isRotate)
        {
            // While climbing, or while the rotation tween is still running, the missile does not
            // move forward. isRotate is set only when the tween completes.
            if (Mathf.Abs(this.MyTF.position.y - this.tempFlyHigh) > 0.5)
            {
                WDebug.WLog(new object[] { "玉米移动" });
                this.MyTF.Translate(Vector3.forward * this.StartFlySpeed * Tool.deltaTime);
            }
            else
            {
                if (BeTrackerTarget)
                {
                    CheckTrackerTarget();
                }

                // isFindTarget makes the aim happen once. Missiles without BeTrackerTarget hover
                // at height until an outside SetTarget arrives.
                if (!isFindTarget && isSetTarget)
                {
                    AimTarget();
                    isFindTarget = true;
                }
            }
        }
        else
        {
            // The stop delay counts down only after the turn has finished.
            if (curStopDelyTM > 0)
            {
                curStopDelyTM -= Tool.deltaTime;
                return;
            }
            this.MyTF.Translate(Vector3.forward * this.EndFlySpeed * Tool.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer || other.gameObject.layer == Data.self.enemyLayer)
        {
            Biont bo = other.GetComponent<Biont>();
            // TargetEnemy is set only by CheckTrackerTarget, so a missile that never picked an
            // enemy passes through every Biont without hitting.
            if (bo != null && bo == TargetEnemy)
            {
                Data.self.objectPool.SetSpawn(
                    DeadEffect, this.MyTF.position, Quaternion.identity
                    );
                // The object is recycled before the damage is applied, and the rest of this method
                // still runs.
                Pool.SetRecycleOrDestroy(this.gameObject);
                bo.SetReceiveAttack(damageValue, Vector3.zero, false, hurtType, debuffTm, isSetDeadLine);
                if (DeadAudioClip && beShowDeadAudioClip)
                {
                    Index++;
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }

                //取消标记
                if (TargetEnemy)
                {
                    TargetEnemy.BeTrackered = false;
                }
            }
        }
    }

    IEnumerator ShowDeadAudioClip()
    {
        this.beShowDeadAudioClip = false;
        yield return new WaitForSeconds(1.0f);
        this.beShowDeadAudioClip = true;
    }

    private void CheckTrackerTarget()
    {
        // Once an enemy is picked it is kept until a hit or disable clears it.
        if (TargetEnemy)
            return;

        List<Biont> TempCurGroundEnemyBionts = new List<Biont>();
        TempCurGroundEnemyBionts.AddRange(Data.self.curGroundEnemyBionts);
        TempCurGroundEnemyBionts.AddRange(Data.self.curSkyEnemyBionts);

        for (int i = TempCurGroundEnemyBionts.Count - 1; i >= 0; i--)
        {
            //较远
            if (!CameraMgr.self.IsInCameraViewZ(TempCurGroundEnemyBionts[i].myTF.position.z) || (TempCurGroundEnemyBionts.Count > 2 && TempCurGroundEnemyBionts[i].BeTrackered == true))
            {
                TempCurGroundEnemyBionts.RemoveAt(i);
            }
        }

        if (TempCurGroundEnemyBionts.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, TempCurGroundEnemyBionts.Count);
            TargetEnemy = TempCurGroundEnemyBionts[index];
            TargetEnemy.BeTrackered = true;
            // The missile aims at the body centre. With no candidate it gets the zero vector,
            // which falls back to the player-facing angle in AimTarget.
            SetTarget(TargetEnemy.bodyCenterV3, 0);
        }
        else
        {
            SetTarget(Vector3.zero, 0);
        }
    }
}
