/*
 * Moves an enemy along a sequence of pooled path objects, one after another, and can switch to
 * homing in on the player. SetInit copies the list and spawns the first path; each path's end
 * callback releases it and either spawns the next path or makes the object disappear after the
 * last. Each frame, Update copies the path controller's movement onto this object, or runs the
 * tracker once one has replaced the path, and then adds a drift along z. OnEnable resets the index
 * and state so a pooled object can start again.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MovePathControl : MonoBehaviour
{
    /// <summary>
    /// Filled by SetInit; each entry gives one leg's path prefab, start angle, speed and rotation
    /// flag.
    /// </summary>
    public List<AddMovePath> movePath;
    [NonSerialized]
    public float moveSpeed;
    [NonSerialized]
    public Transform myTF;
    /// <summary>
    /// 在移动的物体
    /// </summary>
    private ObjectBase myObjBase;
    /// <summary>
    /// 当前在移动的路径下标
    /// </summary>
    private int movePathI;
    /// <summary>
    /// 当前在移动的路径控制器
    /// </summary>
    private PathController curPathCon;
    /// <summary>
    /// 当前在移动的路径的自身控制信息(如果有,这种情况路径就没有)
    /// </summary>
    private MovePathInformation movePathCon;
    /// <summary>
    /// 目标是否死亡
    /// </summary>
    private bool beTargetDead;
    /// <summary>
    /// 记录上一个路径的位置
    /// </summary>
    private Vector3 lastPathPos = Vector3.zero;
    /// <summary>
    /// Optional; when present, SetTracker may home toward a buff point instead of the player.
    /// </summary>
    private VirusBuff virusBuff;
    private void Awake()
    {
        myTF = transform;
        myObjBase = myTF.GetComponent<ObjectBase>();
        virusBuff = myTF.GetComponent<VirusBuff>();
    }

    private void OnEnable()
    {
        movePathI = 0;
        curPathCon = null;
        movePathCon = null;
        beTargetDead = false;
        // Vector3.zero here means no path position has been recorded yet.
        lastPathPos = Vector3.zero;
    }

    private void OnDisable()
    {
        movePathCon = null;
        SetPathEnd();
    }

    private void Update()
    {
        if (beTargetDead) return;
        if (myObjBase.isDead)
        {
            SetTargetDead();
            return;
        }
        if (curPathCon)
        {
            // On the first frame the object snaps to the path point minus the collider center
            // offset, undoing the offset added at spawn. Later frames add only the path's movement
            // since the last frame, so the z drift and other changes are kept.
            if (lastPathPos == Vector3.zero)
            {
                myTF.position = curPathCon.myTF.position - myObjBase.capsuleColliderCenterV3;//不需要加上旋转，因为是一开始
            }
            else
            {
                var v3 = curPathCon.myTF.position - lastPathPos;
                myTF.position += v3;
            }
            lastPathPos = curPathCon.myTF.position;

            // Rotating paths also hand their local rotation to the object every frame.
            if (curPathCon.BeRotationTargetPath)
            {
                myTF.localEulerAngles = curPathCon.myTF.localEulerAngles;
            }
        }
        else if (movePathCon != null)
        {
            movePathCon.Update();
        }

        // Extra movement along world z at moveSpeed per second, added on top of the path or the
        // tracker.
        if (moveSpeed != 0)
        {
            Tool.SetPositionZ(myTF, myTF.position.z + moveSpeed * Tool.deltaTime);
        }
    }

    /// <summary>
    /// 设置初始化路径
    /// </summary>
    /// <param name="paths"></param>
    public void SetInit(List<AddMovePath> paths)
    {
        movePath.Clear();
        for (int i = 0; i < paths.Count; i++)
        {
            movePath.Add(paths[i]);
        }
        SetPathControl();
    }

    private void SetPathControl()
    {
        // With no path prefab the object gets no path controller, and only the z drift moves it.
        if (movePath[movePathI].movePath == null)
        {
            print("小怪路径为空，请检查");
            return;
        }
        // Spawned at the collider center, so the path's moving point starts at the body's center.
        GameObject obj = Data.self.pathPool.SetSpawn(movePath[movePathI].movePath.gameObject, myTF.position + myObjBase.capsuleColliderCenterV3, Quaternion.Euler(movePath[movePathI].startAngle));
        curPathCon = obj.GetComponentInChildren<PathController>();
        bool BeCorrectPosition = false;
        moveSpeed = movePath[movePathI].moveSpeed;
        // Rotating paths flip the z scale to -1 and others restore 1; the same flag goes to
        // SetTargetParent.
        if (movePath[movePathI].BeRotationTargetPath)
        {
            BeCorrectPosition = true;
            myObjBase.myTF.localScale = new Vector3(1, 1, -1);
        }
        else
        {
            BeCorrectPosition = false;
            myObjBase.myTF.localScale = new Vector3(1, 1, 1);
        }
        curPathCon.SetTargetParent(myTF, BeCorrectPosition);
        curPathCon.SetStartPathMove();
        // When a path ends, it is released and the index advances. The next leg is then chained,
        // or the object disappears after the last one.
        curPathCon.SetOnEndCallback(() =>
        {
            SetPathEnd();
            movePathI++;
            if (movePathI >= movePath.Count)
            {
                myObjBase.SetDisappear();
            }
            else
            {
                SetPathControl();
            }
        });
        // Point events can switch to tracking, change the animation state, or start a dialog
        // animation on a SpecialEnemy.
        curPathCon.SetOnPointCallBack((pointI) =>
        {
            if (pointI.BeTracker)
            {
                SetTracker(pointI.pathTracker);
            }
            if (pointI.BeChangeAni)
            {
                CheckChangeAnimaPoint(pointI.changeAnimaType);
            }
            if (pointI.BeSpecialDialogAni)
            {
                SpecialEnemy se = myObjBase.GetComponent<SpecialEnemy>();
                if (se)
                {
                    se.SetDialogAni();
                }
            }
        });
    }
    /// <summary>
    /// 路径结束
    /// </summary>
    public void SetPathEnd()
    {
        // Deactivates the path object rather than destroying it. Clearing curPathCon makes Update
        // fall through to the tracker branch.
        if (curPathCon)
        {
            curPathCon.gameObject.SetActive(false);
            curPathCon = null;
        }
    }

    public void SetTargetDead()
    {
        SetPathEnd();
        // Until OnEnable resets this flag, Update returns at once and nothing moves the object.
        beTargetDead = true;
    }

    public void SetStop(bool stop)
    {
        if (curPathCon)
        {
            curPathCon.SetStop(stop);
        }
    }

    private void CheckChangeAnimaPoint(ChangeAnimaType animaType)
    {
        if (animaType == null) return;
        SpecialEnemy se = myTF.GetComponent<SpecialEnemy>();
        if (se != null)
        {
            se.SetState(animaType.enemyState);
            return;
        }
        // SpecialEnemy, BossFly and Virus are checked in that order; the first one found handles
        // the point and the rest are skipped.
        BossFly boss = myTF.GetComponent<BossFly>();
        if (boss != null)
        {
            boss.PathControl(animaType.bossState, animaType.index);
            // For attack-start, happy and attack states, the path is paused so the boss holds
            // position.
            if (animaType.bossState == ObjectBase.StateEnum.AttackStart ||
                animaType.bossState == ObjectBase.StateEnum.Happy ||
                animaType.bossState == ObjectBase.StateEnum.Attack)
            {
                SetStop(true);
            }
            return;
        }

        Virus v = myTF.GetComponent<Virus>();
        if (v != null)
        {
            v.PathControl(animaType.bossState, animaType.index);
            if (animaType.bossState == ObjectBase.StateEnum.AttackStart ||
                animaType.bossState == ObjectBase.StateEnum.Happy ||
                animaType.bossState == ObjectBase.StateEnum.Attack)
            {
                SetStop(true);
            }
            return;
        }
    }

    public void SetEndTracker()
    {
        movePathCon = null;
    }

    public void SetTracker(MovePathInformation pathTracker)
    {
        // Releasing the path first makes Update run the tracker instead.
        SetPathEnd();
        movePathCon = new MoveTracker(pathTracker);
        if (virusBuff != null)
        {
            // The buff point is fetched once per tracker start. A negative index means there is
            // none, so the tracker homes on the player's transform instead.
            virusBuff.buffIndex = FollowC.self.GetBuffTarget();//获取一次buff目标点
            if (virusBuff.buffIndex < 0)
            {
                ((MoveTracker)movePathCon).SetInit(myTF, FollowC.self.myTF);
            }
            else
            {
                ((MoveTracker)movePathCon).SetInit(myTF, FollowC.self.buffPoints[virusBuff.buffIndex]);
            }
            virusBuff.SetTarget();
        }
        else
        {
            ((MoveTracker)movePathCon).SetInit(myTF, FollowC.self.myTF);
        }
    }
}
