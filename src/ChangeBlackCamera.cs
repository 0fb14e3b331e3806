/*
 * Plays a timed list of steps that turn the skill camera on or off through CameraMgr, then
 * disposes of its object. Each step's delay counts from when the previous step ran, starting at
 * OnEnable; after the last step the chosen DestroyType is applied.
 */
using System;
using UnityEngine;

/// <summary>
/// 黑屏处理组件
/// </summary>
public class ChangeBlackCamera : MonoBehaviour
{
    [Serializable]
    public class Step
    {
        public float delayTime;
        public bool isShow;
    }
    public Step[] steps;

    /// <summary>
    /// 当前步骤索引
    /// </summary>
    int curStepI;

    /// <summary>
    /// 当前延迟到来的时间
    /// </summary>
    float curDelayTime;

    /// <summary>
    /// 销毁类型0不销毁1设置不可见2池回收
    /// </summary>
    public enum DestroyType
    {
        Null,
        Hide,
        RecycleOrDestroy
    }
    public DestroyType destroyType;

    void OnEnable()
    {
        curStepI = 0;

        if(steps.Length > 0)
        {
            // Example: steps {1s, show} and {0.5s, hide} show at enable+1s and hide at
            // enable+1.5s. An empty array gives delay 0, so disposal happens on the first Update.
            curDelayTime = steps[0].delayTime + Tool.time;
        }else
        {
            curDelayTime = 0;
        }
    }

    void Update()
    {
        if (curDelayTime <= Tool.time)
        {
            if (curStepI < steps.Length)
            {
                if (CameraMgr.self != null)
                {
                    CameraMgr.self.SetSkillCamera(steps[curStepI].isShow);
                }

                curStepI++;

                if (curStepI < steps.Length)
                {
                    curDelayTime = steps[curStepI].delayTime + Tool.time;
                }
            }
            else
            {
                // With Null nothing happens, and Update keeps reaching this branch every frame.
                if (destroyType == DestroyType.RecycleOrDestroy)
                {
                    Pool.SetRecycleOrDestroy(gameObject);
                }
                else if (destroyType == DestroyType.Hide)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
