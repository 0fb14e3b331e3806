/*
 * Guide pig that registers itself as a ground enemy and unregisters when disabled. Each LateUpdate
 * it tracks its animator state and body centre. When its entrance clip ends it switches the
 * animator to running and starts accepting hits, and each hit plays a reaction and drops a reward.
 * PigRun sends it along guideWalkPath with a DOTween path tween and hides it at the end. Waypoint
 * events there change its speed and, for the pig ranked 3, start the player's guided move and
 * re-enable the buttons that the pig ranked 1 disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class MonsterPig : Biont
{
    [CNName("路径", false)]
    public WalkPathControl guideWalkPath;
    [CNName("路径奔跑速度", false)]
    public float guideRunSpeed;
    [CNName("受击掉落", false)]
    public AddRewardObj addRewardObj;
    [CNName("矫正目标受击点位置", false)]
    public Vector3 colliderSize;
    [CNName("当前猪的排名", false)]
    public int curPosition;
    [CNName("玩家路径", false)]
    public WalkPathControl playerPath;

    /// <summary>
    /// Set when the entrance clip finishes; while it is false, hits are ignored.
    /// </summary>
    private bool pigStartGuide;
    [System.NonSerialized]
    public bool pigEndGuide;//这只猪是否已经跑完路径

    private Tween moveTween;

    void Start()
    {
        InitMonsterPig();
    }

    private void OnDisable()
    {
        Data.self.curGroundEnemyBionts.Remove(this);
    }

    void LateUpdate()
    {
        // Refreshes the layer-0 state and the body centre after animation each frame, so
        // CheckPigGuideWalk and aiming use current values.
        curAnimatorStateInfo = GetAnimator().GetCurrentAnimatorStateInfo(0);
        if (myTF)
        {
            bodyCenterV3 = myTF.position + colliderSize;
        }
        CheckPigGuideWalk();

       
    }
   
    void InitMonsterPig()
    {
        Data.self.curGroundEnemyBionts.Add(this);
        myTF = transform;
        myAnimator = GetAnimator();
    }

    void CheckPigGuideWalk()
    {
        //检测跑路状态
        if (pigStartGuide && !pigEndGuide)
        {

        }
        // Only the first completion of the 出场 clip switches the animator to running, because
        // pigStartGuide then blocks this branch.
        if (!pigStartGuide && curAnimatorStateInfo.IsName("出场") && curAnimatorStateInfo.normalizedTime >= 1)
        {
            pigStartGuide = true;
            //开始跑
            myAnimator.SetInteger("PigStateI", 1);//移动
            myAnimator.SetFloat("RunType", 1);
        }
        //检测无敌猪受击动作状态
        if (curAnimatorStateInfo.IsName("受伤逃跑") && curAnimatorStateInfo.normalizedTime >= 1)
        {
            //开始跑
            myAnimator.SetInteger("PigStateI", 1);//移动
            myAnimator.SetFloat("RunType", 1);
        }
    }

    public void PigRun()
    {
        // The pig ranked 1 locks the buttons for the guided run.
        if (curPosition == 1)
        {
            Data.self.beBtnDisable = true;
        }
        // Clearing the flag makes hits ignored again until CheckPigGuideWalk sees the entrance
        // clip finished.
        pigStartGuide = false;
        Run(guideWalkPath, guideRunSpeed, true, () =>
        {
            pigEndGuide = true;
            gameObject.SetActive(false);
        });
    }

    void Run(WalkPathControl path, float runSpeed, bool isUseDotween, UnityAction completeCallBack = null)
    {
        // SetSpeedBased makes runSpeed a speed in units per second rather than a duration. The
        // path is linear with resolution 10, and the pig looks 0.1 ahead along it.
        moveTween = myTF.DOPath(path.pointPath, runSpeed, PathType.Linear, PathMode.Full3D, 10).SetLookAt(0.1f).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() =>
        {
            if (completeCallBack != null)
            {
                completeCallBack();
            }
        }).OnWaypointChange((index) =>
        {
            //改变速度
            for(int i = 0; i < path.speedSplitPoint.Count; i++)
            {
                // Example: with guideRunSpeed 5, a split speed of 10 gives a timeScale of 2
                // through SetSpeed.
                if(index == path.speedSplitPoint[i].splitIndex)
                {
                    ActivatePig.self.cancelCheckSpeed = true;
                    SetSpeed(true, path.speedSplitPoint[i].splitSpeed);
                }
            }
            if (curPosition == 3)
            {
                // For the pig ranked 3, waypoint 20 starts the player's guided move along
                // playerPath at 35, and waypoint 40 re-enables the buttons.
                if (index == 20)
                {
                    Player.self.SetPlayerGuideMove(playerPath, 35f);
                }
                else if (index == 40)
                {
                    Data.self.beBtnDisable = false;
                }
            }
        });
    }
    
    /// <summary>
    /// 收到伤害 指引猪生气 扔东西到玩家头上
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        if (!pigStartGuide)
        {
            WDebug.WLog("出场动作未结束无法收到伤害");
            return;
        }
        // Each accepted hit sets PigStateI to 2 and spawns a reward through addRewardObj at this
        // pig's transform.
        myAnimator.SetInteger("PigStateI", 2);
        addRewardObj.SetAddRewardObj(transform);//调用加奖励方法
    }

    public void SetSpeed(bool isGuide, float speed)
    {
        // Does nothing before Run has created the tween. The scale is relative to guideRunSpeed,
        // so the given speed becomes the effective path speed.
        if (moveTween == null)
        {
            return;
        }
        moveTween.timeScale = speed / guideRunSpeed;
    }
}
