/*
 * Drives a bullet's Transform each frame along one of three paths: straight ahead, aimed once at
 * where the target was at start, or re-aimed at the target every frame. SetStartMove must run
 * first, since it stores the parent and the target position and resets the current speed. Update
 * then adds acceleration and moves the parent forward.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class BulletMovePath
{
    public BulletPathEnum pathEnum;

    public float moveSpeed;
    /// <summary>
    /// Added to the current speed each second; with moveSpeed 10 and moveAspeed 5, the bullet moves
    /// at 15 after one second.
    /// </summary>
    public float moveAspeed;
    [NonSerialized]
    public Transform targetTF;
    [NonSerialized]
    public Transform parentTF;

    /// <summary>
    /// Captured once in SetStartMove; stays Vector3.zero when no target is given.
    /// </summary>
    private Vector3 targetPos;
    private float curMoveSpeed;

    public void SetStartMove(Transform parent, Transform target)
    {
        if (parent)
        {
            parentTF = parent;
        }
        if (target)
        {
            targetTF = target;
            targetPos = targetTF.position;
        }
        SetInit();
    }

    private void SetInit()
    {
        curMoveSpeed = moveSpeed;
        switch (pathEnum)
        {
            case BulletPathEnum.ShootLine:
                break;
            case BulletPathEnum.ShootTrackStart:
                // Turns only once toward the snapshot; MoveShootTrackStart just translates
                // forward, so this heading is kept.
                parentTF.LookAt(targetPos);
                break;
            default:
                break;
        }
    }

    public void Update()
    {
        UpdateSpeed();
        switch (pathEnum)
        {
            case BulletPathEnum.ShootLine:
                MoveShootLine();
                break;
            case BulletPathEnum.ShootTrackStart:
                MoveShootTrackStart();
                break;
            case BulletPathEnum.ShootTrackAlways:
                MoveShootTrackAlways();
                break;
            default:
                break;
        }
    }

    private void UpdateSpeed()
    {
        // Speed grows without limit; a negative moveAspeed lowers it and can turn it negative.
        curMoveSpeed += Tool.deltaTime * moveAspeed;
    }

    private void MoveShootLine()
    {
        parentTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
    }
    private void MoveShootTrackStart()
    {
        parentTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
    }
    private void MoveShootTrackAlways()
    {
        // Re-aims every frame at the live target, falling back to the position snapshotted in
        // SetStartMove when there is no target.
        parentTF.LookAt(targetTF ? targetTF.position : targetPos);
        parentTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
    }

}
