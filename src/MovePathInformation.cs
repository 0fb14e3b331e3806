/*
 * Holds movement settings for objects without a path, plus MoveTracker, a subclass that homes in
 * on a target transform. The base Update and BeCheckMoveEnd do nothing. MoveTracker copies the
 * speeds from a base instance and needs SetInit before Update. It keeps turning toward the target
 * until the target passes to its other side along z.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
/// <summary>
/// 如果有A逻辑的，都继续承自，重写虚函数
/// </summary>
public class MovePathInformation
{
    public float moveSpeed = 30;
    public float moveASpeed;
    [NonSerialized]
    public Transform targetParentTF;
    //无：默认设置（每次取新的一份）
    public static MovePathInformation 无 => new MovePathInformation();

    /// <summary>
    /// 没有路径时，按照这个方法计算移动位移量
    /// </summary>
    public virtual void Update()
    {

    }

    public virtual bool BeCheckMoveEnd()
    {
        return false;
    }

}

[Serializable]
public class MoveTracker : MovePathInformation
{
    private Transform trackerTargetTF;
    private bool beTargetDead;
    private ObjectBase tarckerObj;
    private bool BeLeft;
    private bool BeLostTracker;
    /// <summary>
    /// Copies only the speeds and parent; the tracking state comes from SetInit.
    /// </summary>
    public MoveTracker(MovePathInformation pathInfo)
    {
        this.moveSpeed = pathInfo.moveSpeed;
        this.moveASpeed = pathInfo.moveASpeed;
        this.targetParentTF = pathInfo.targetParentTF;
    }

    public void SetInit(Transform parentTF, Transform trackerTF)
    {
        targetParentTF = parentTF;
        trackerTargetTF = trackerTF;
        tarckerObj = trackerTargetTF.GetComponent<ObjectBase>();
        // Records which side along z the target starts on; with equal z, BeLeft is not set.
        if (trackerTargetTF.position.z < targetParentTF.position.z)
        {
            BeLeft = true;
        }
        BeLostTracker = false;
    }
    public override void Update()
    {
        if (moveASpeed != 0)
        {
            moveSpeed += moveASpeed * Tool.deltaTime;
        }
        Vector3 v3 = trackerTargetTF.position - targetParentTF.position;
        // Once the target crosses to the other z side, tracking is lost for good and the object
        // flies straight on its last heading.
        if (!BeLostTracker)
        {
            if (BeLeft && v3.z > 0)
            {
                BeLostTracker = true;
            }
            else if (!BeLeft && v3.z < 0)
            {
                BeLostTracker = true;
            }
        }

        if (!BeLostTracker)
        {
            targetParentTF.LookAt(trackerTargetTF);
        }
        // Moves along the object's own forward axis at the current speed per second.
        targetParentTF.Translate(Vector3.forward.normalized * moveSpeed * Tool.deltaTime);
    }

    public override bool BeCheckMoveEnd()
    {
        // Latches: after the target is first seen dead, this keeps returning true.
        if (!beTargetDead && !tarckerObj.isDead) return false;
        beTargetDead = true;
        return true;
    }

}
