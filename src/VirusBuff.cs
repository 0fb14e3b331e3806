/*
 * Buff object that waits until FollowC is within trackerDis, then hands itself to movePathControl
 * to follow pathTracker. After SetTarget chooses FollowC itself or one of its buffPoints, it
 * tracks that point. Within reachDis it attaches there, registers with FollowC, and runs buffTm
 * down before removing itself and deactivating.
 */
using UnityEngine;
using System;

public class VirusBuff : ObjectBase
{
    [NonSerialized]
    public int buffIndex;

    public float buffTm = 6.0f;
    private float curBuffTm;
    private bool isBuffing = false;

    Transform target;
    float dis = 0;
    bool isTracking;
    public float reachDis;
    public float trackerDis;
    bool isCheckDis;

    public MovePathInformation pathTracker;

    protected override void OnInit()
    {
        curBuffTm = buffTm;
        isBuffing = false;
        isTracking = false;
        isCheckDis = true;
    }

    void Update()
    {
        if (isBuffing)
        {
            curBuffTm -= Tool.deltaTime;
            // The countdown starts only after the buff attaches. ReduceTm can push it below zero,
            // which ends the buff on the next frame.
            if (curBuffTm <= 0)
            {
                FollowC.self.RemoveVirusBuff(this);
                this.gameObject.SetActive(false);
            }
        }

        if (isTracking)
        {
            dis = Vector3.Distance(myTF.position, target.position);
            if (dis < reachDis)
            {
                isTracking = false;
                isBuffing = true;
                movePathControl.SetEndTracker();
                // The true argument keeps the current world position when attaching.
                myTF.SetParent(target, true);
                FollowC.self.SetVirusBuff(this);
            }
        }

        if (isCheckDis)
        {
            dis = Vector3.Distance(myTF.position, FollowC.self.myTF.position);
            if (dis < trackerDis)
            {
                isCheckDis = false;
                movePathControl.SetTracker(pathTracker);
            }
        }
    }

    public void ReduceTm(float reduceVal)
    {
        curBuffTm -= reduceVal;
    }

    public void SetTarget()
    {
        // A negative buffIndex attaches the buff to FollowC's own transform instead of a buff
        // point.
        if (buffIndex < 0)
        {
            target = FollowC.self.myTF;
        }
        else
        {
            target = FollowC.self.buffPoints[buffIndex];
        }
        isTracking = true;
    }
}
