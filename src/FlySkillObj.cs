/*
 * Runs one flying skill object through three phases. First it moves forward for moveTime. Next it
 * fires pooled bullets every shootBulletDelayTime for ShootBulletAllTime, killing enemies that
 * fall behind it. Finally, after the delay given to SetInit, it picks a sky enemy and homes on it
 * at moveTrackSpeed. BeStartShootBullet and BeTracker gate the phases, and OnEnable resets them.
 * The chosen enemy is flagged BeTrackered so other instances prefer different targets, and the
 * flag is cleared when this object hits it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

public class FlySkillObj : MonoBehaviour
{
    public GameObject bulletObj;
    public float ShootBulletAllTime;
    public float shootBulletDelayTime;
    public GameObject topAni;
    public GameObject backAni;
    private Transform myTF;
    public float moveSpeed;          //向右移动速度
    public float moveTime;         //向右移动到指定位置的时间
    public float moveTrackSpeed;  //追踪速度
    public int attack;              //攻击力
    public int addAttack;          //攻击力增量
    public HurtType hurtt;
    private int attackDamage;
    public GameObject DeadEffect;
    public AudioClip DeadAudioClip;

    private bool BeStartShootBullet;//是否开始发射子弹
    private bool BeGetTrackerObj;//是否确定了跟踪目标
    private bool BeTracker;//是否开始对目标跟踪
    private Biont TrackerBiont;//跟踪目标
    private float curMoveTime;
    private float curShootTime;
    private float curShootDelayTime;
    /// <summary>
    /// Distance along x from the camera at enable time. It is reused as the depth for every camera
    /// check while homing.
    /// </summary>
    private float distanceCamera;

    /// <summary>
    /// Set by SetInit rather than OnEnable. It only counts down after the firing window has run
    /// out.
    /// </summary>
    private float curTrackDelayTime;//开始跟踪目标的延时间隔

    private Vector3 trackObjPos;//方向修正偏移值

    void Awake()
    {
        myTF = transform;
    }
    void OnEnable()
    {
        BeStartShootBullet = false;
        topAni.SetActive(true);
        backAni.SetActive(true);
        distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
        curMoveTime = moveTime;
        curShootTime = ShootBulletAllTime;
        curShootDelayTime = shootBulletDelayTime;
        BeTracker = false;
        BeGetTrackerObj = false;
        TrackerBiont = null;
        // Damage is fixed at enable time. For example, attack 50, plane level 3 for curFollowCI
        // and addAttack 10 give 80.
        attackDamage = attack + GameDataSave.GetLevel(RoleType.T_Plane, Data.self.curFollowCI) * addAttack;
        trackObjPos = Vector3.zero;
    }
    void Update()
    {
        if (Data.self.isGameWin)
        {
            gameObject.SetActive(false);
            return;
        }
        UpdateMove();
        if (!BeStartShootBullet)
        {
            return;
        }
        // The firing window only counts down once the movement phase has set BeStartShootBullet.
        curShootTime -= Tool.deltaTime;
        if (curShootTime > 0)
        {
            ShootBullet();
            CheckEnemyPosition();
            // Checked after this frame's shot, so losing FollowC ends the skill while it is still
            // firing.
            if (FollowC.self.isDead)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            // Once the delay reaches zero this branch runs every frame. GetTargetBiont returns
            // early after a target is found, so the first target is kept.
            curTrackDelayTime -= Tool.deltaTime;
            if (curTrackDelayTime<=0)
            {
                BeTracker = true;
                GetTargetBiont();
                backAni.SetActive(false);
                if (FollowC.self)
                {
                    // FollowC's invincibility is switched off here, but this class never switches
                    // it on.
                    FollowC.self.BeInvincible = false;
                }
            }
        }
        // Only a homing object is culled when off-screen, using the distance captured in OnEnable.
        if (BeTracker && !Tool.CheckInCamera(myTF, distanceCamera))
        {
            gameObject.SetActive(false);
            return;
        }
    }
    public void SetInit(float trackdelay)
    {
        curTrackDelayTime = trackdelay;
    }

    void UpdateMove()
    {
        // Speed stays zero between the end of the move phase and the start of homing, so the
        // object hovers while it fires.
        float curSpeed = 0;
        if (curMoveTime>0)
        {
            curMoveTime -= Tool.deltaTime;
            if (curMoveTime <= 0)
            {
                BeStartShootBullet = true;
                // Restarts the firing window and bullet delay from the moment shooting begins.
                curShootTime = ShootBulletAllTime;
                curShootDelayTime = shootBulletDelayTime;
            }
            curSpeed = moveSpeed;
        }
        else if(BeTracker)
        {
            if (TrackerBiont && !TrackerBiont.isDead && TrackerBiont.gameObject.activeSelf)
            {
                // Faces the target's body centre each frame while it is alive and active. If the
                // target is lost, the last heading is kept and the object flies straight on.
                Quaternion quaternion = Quaternion.LookRotation((TrackerBiont.bodyCenterV3 + trackObjPos) - myTF.position, Vector3.up);
                myTF.rotation = quaternion;
            }
            curSpeed = moveTrackSpeed;
        }
        myTF.Translate(myTF.forward.normalized * curSpeed * Tool.deltaTime);
    }
    private void ShootBullet()
    {
        // The first bullet comes one full delay after firing starts. For example, a delay of 0.2
        // and a 1-second window give about five bullets.
        curShootDelayTime -= Tool.deltaTime;
        if(curShootDelayTime<=0)
        {
            curShootDelayTime = shootBulletDelayTime;
        }
        else
        {
            return;
        }
        Data.self.objectPool.SetSpawn(bulletObj, myTF.position, Quaternion.identity, null, true);
    }
    /// <summary>
    /// 寻找跟踪目标
    /// </summary>
    private void GetTargetBiont()
    {
        if (BeGetTrackerObj)
        {
            return;
        }
        // Candidates must be alive, inside the camera (each checked at its own x distance) and
        // ahead of FollowC on z. Untracked enemies are preferred, and an enemy already tracked by
        // another object is taken only when no untracked one exists. With no candidate, the search
        // repeats next frame.
        int num = Data.self.curSkyEnemyBionts.Count;
        List<Biont> IgnoreTargetBionts = new List<Biont>();
        List<Biont> TargetBionts = new List<Biont>();
        for (int i = 0; i < num; i++)
        {
            float distanceBiont = Mathf.Abs(Data.self.curSkyEnemyBionts[i].myTF.position.x - Camera.main.transform.position.x);
            bool BeCheckInCaneRa = Tool.CheckInCamera(Data.self.curSkyEnemyBionts[i].myTF, distanceBiont);
            if (!Data.self.curSkyEnemyBionts[i].isDead && BeCheckInCaneRa)
            {
                if (Data.self.curSkyEnemyBionts[i].myTF.position.z > FollowC.self.myTF.position.z)
                {
                    if (Data.self.curSkyEnemyBionts[i].BeTrackered)
                    {
                        IgnoreTargetBionts.Add(Data.self.curSkyEnemyBionts[i]);
                    }
                    else
                    {
                        TargetBionts.Add(Data.self.curSkyEnemyBionts[i]);
                    }
                }
            }
        }
        if (TargetBionts.Count > 0)
        {
            TrackerBiont = TargetBionts[UnityEngine.Random.Range(0, TargetBionts.Count)];
        }
        else if (IgnoreTargetBionts.Count > 0)
        {
            TrackerBiont = IgnoreTargetBionts[UnityEngine.Random.Range(0, IgnoreTargetBionts.Count)];
        }
        if (TrackerBiont!=null)
        {
            BeGetTrackerObj = true;
            // The flag makes other skill objects and CheckEnemyPosition skip this enemy.
            TrackerBiont.BeTrackered = true;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Only the chosen target counts as a hit; other colliders are passed through.
        if (TrackerBiont && other.gameObject == TrackerBiont.gameObject)
        {
            ObjectBase tempobj = TrackerBiont.gameObject.GetComponent<ObjectBase>();
            if (tempobj == null)
                return;
            if (hurtt == HurtType.NON)
            {
                // A NON hurt type becomes Red before damage, and the change stays on this pooled
                // object.
                hurtt = HurtType.Red;
            }
            TrackerBiont.BeTrackered = false;
            tempobj.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt, 0, false);
            // The effect and sound below still run after the object has gone back to the pool and
            // been deactivated.
            Pool.SetRecycleOrDestroy(gameObject);
            gameObject.SetActive(false);
            // The explosion sits 5 units along x from the object. For BossFly and Virus targets, y
            // and z are instead randomised within half the capsule height and half its radius
            // around the shoot target point.
            Vector3 offsetPos = myTF.position + new Vector3(5, 0, 0);
            if (tempobj.GetComponent<BossFly>())
            {
                offsetPos.y = tempobj.GetShootTarPos().y + UnityEngine.Random.Range(-tempobj.GetCapsuleCollider().height / 2, tempobj.GetCapsuleCollider().height / 2);
                offsetPos.z = tempobj.GetShootTarPos().z +UnityEngine.Random.Range(-tempobj.GetCapsuleCollider().radius / 2, tempobj.GetCapsuleCollider().radius / 2);
            }
            else if (tempobj.GetComponent<Virus>())
            {
                offsetPos.y = tempobj.GetShootTarPos().y+UnityEngine.Random.Range(-tempobj.GetCapsuleCollider().height / 2, tempobj.GetCapsuleCollider().height / 2);
                offsetPos.z= tempobj.GetShootTarPos().z+UnityEngine.Random.Range(-tempobj.GetCapsuleCollider().radius / 2, tempobj.GetCapsuleCollider().radius / 2);
            }
            Data.self.objectPool.SetSpawn(DeadEffect, offsetPos, Quaternion.identity, null, true);
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        }
    }

    /// <summary>
    /// During the firing phase, any living, untracked sky enemy whose z is behind this object's z
    /// is killed outright with SetDead.
    /// </summary>
    private void CheckEnemyPosition()
    {
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            if (!Data.self.curSkyEnemyBionts[i].isDead&& !Data.self.curSkyEnemyBionts[i].BeTrackered)
            {
                if (Data.self.curSkyEnemyBionts[i].myTF.position.z < myTF.position.z)
                {
                    ObjectBase tempobj = Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
                    if (tempobj)
                    {
                        tempobj.SetDead();
                    }
                }
            }
        }
    }
}
