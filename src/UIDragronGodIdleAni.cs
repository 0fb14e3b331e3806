/*
 * Animator state behaviour for an idle state. Every 3 seconds spent in the state it starts an
 * extra animation. On the main panel this is always the dragon Special state. On the other panel
 * the choice is made once per state entry: either a form transform, or Special on the mech or
 * dragon animator depending on isJiJia.
 */
using UnityEngine;

public class UIDragronGodIdleAni : StateMachineBehaviour
{

    [CNName("是否是其他界面")]
    public bool isOtherPanel;
    [CNName("是否是机甲状态下的待机")]
    public bool isJiJia;


    private UIRoleOnOtherPanel otherPaneAni;
    /// <summary>
    /// Random.Range with int bounds 0 and 2 returns 0 or 1. It is redrawn only on entry, so every
    /// 3-second tick during one stay makes the same choice.
    /// </summary>
    private int nextShowAni = 0;
    private UiRole curUIRole;

    /// <summary>
    /// Not reset in OnStateEnter, so time left over from a previous stay carries into the next one,
    /// and the first tick may come sooner than 3 seconds.
    /// </summary>
    private float specialShowTime = 3.0f;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      
        if (!isOtherPanel)
        {
            if (curUIRole == null)
            {
                // The main-panel UiRole is taken from the animator's direct parent. The
                // other-panel component is searched for upward through the parents.
                curUIRole = animator.transform.parent.GetComponent<UiRole>();
            }
        }
        else
        {
            if (otherPaneAni == null)
            {
                otherPaneAni = animator.transform.GetComponentInParent<UIRoleOnOtherPanel>();
            }
            nextShowAni = Random.Range(0, 2);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Counts down by frame time. At 60 frames per second that is roughly 180 frames per tick
        // before the timer refills to 3.
        specialShowTime -= Time.deltaTime;
        if (specialShowTime <= 0)
        {
            specialShowTime = 3.0f;
            if (isOtherPanel)
            {
                if (isJiJia)
                {
                    WDebug.WLog("name", animator.transform.name);
                    if (nextShowAni == 0)
                    {
                        otherPaneAni.SetLongToJiJia();
                    }
                    else
                    {
                        otherPaneAni.SetDargonGodAniState(false, UiRole.State.Special);
                    }
                }
                else
                {
                    if (nextShowAni == 0)
                    {
                        otherPaneAni.SetLongToJiJia();
                    }
                    else
                    {
                        otherPaneAni.SetDargonGodAniState(true, UiRole.State.Special);
                    }
                }
                
            }
            else
            {
                curUIRole.SetLongShenAniState(true, UiRole.State.Special);
            }
        }
    }
}
