/*
 * Lifts an enemy into a bubble over transformTm seconds, then moves it into the sky group. Entry
 * hides the shadow and precomputes per-second rise and scale rates from the current scale to
 * targetScale. Each update applies them with Tool.deltaTime until Tool.time passes the end time.
 * The enemy then moves from the ground list to the sky list, becomes non-invincible and in-bubble,
 * and snaps to targetScale. A timer then calls SetBubbleDown after bubbleStayTm seconds.
 */
using UnityEngine;

/// <summary> 气泡控制 </summary>
public class BubbleControlPigNormal : StateMachineBehaviour
{
    private Enemy target;

    private float endTransformTm;                                                                // 变化时间长度
    public float transformTm = 2f;                                                               // 变化需要的时间
    public Vector3 targetScale = new Vector3(1.2f, 1.2f, 1.2f);                                   // 变化后的大小
    public float targetH = 20;                                                                    // 升起来的高度
    private bool isOver = false;                                                                 // 是否变化完成 

    private float upSpeed;                                                                        // 上升速度
    private Vector3 scaleSpeed;                                                                  // 缩放速度
    private Vector3 temPos = Vector3.zero;
    private Vector3 temScale = Vector3.zero;

    public float bubbleStayTm = 5f;                                                              // 气泡从怪物变大完成开始停留的时间

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        if (target.shadowTF)
        {
            target.shadowTF.gameObject.SetActive(false);
        }

        endTransformTm = transformTm + Tool.time;
        isOver = false;
        // Example: targetH 20 over transformTm 2 rises 10 units per second; scale from 1 to 1.2
        // grows 0.1 per second per axis.
        upSpeed = targetH / transformTm;
        scaleSpeed = (targetScale - target.myTF.localScale) / transformTm;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        // isOver lets the completion branch run once per entry, so the enemy is not added to the
        // sky list twice.
        if (target.curStateType != Enemy.StateEnum.BubbleControl || isOver)
            return;

        if (Tool.time < endTransformTm)
        { // 变化中
            temPos = target.myTF.position;
            temPos.y += upSpeed * Tool.deltaTime;
            target.myTF.position = temPos;

            temScale = target.myTF.localScale;
            temScale += scaleSpeed * Tool.deltaTime;
            target.myTF.localScale = temScale;
        }
        else
        { // 变化完成
            isOver = true;
            Data.self.curGroundEnemyBionts.Remove(target);
            Data.self.curSkyEnemyBionts.Add(target);

            target.BeInvincible = false;
            target.inBubble = true;
            // Snapping to targetScale removes any overshoot or shortfall left by frame-sized
            // steps.
            target.myTF.localScale = targetScale;
            Tool.SetCoroutine(target, () =>
            {
                target.SetBubbleDown();
            }, bubbleStayTm, false);
        }
    }
}
