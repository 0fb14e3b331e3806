/*
 * Plays a one-shot win animation. showWinAni activates the object and stores a callback. Each
 * frame, checkWinAni reads layer 0 of the animator, and once normalized time reaches 1 it invokes
 * the callback and deactivates the object.
 */
using UnityEngine;
using System;

public class GameWinAni : MonoBehaviour
{
    public Animator win_animator;
    AnimatorStateInfo win_animatorstateinfo;                //动画状态机
    System.Action backAction;


    void Update()
    {
        checkWinAni();
    }



    public void showWinAni(System.Action back)
    {
        this.gameObject.SetActive(true);
        backAction = back;
    }

    void checkWinAni()
    {
        win_animatorstateinfo = win_animator.GetCurrentAnimatorStateInfo(0);
        // A normalized time of 1 means one full pass of the current state; a looping state also
        // goes past 1.
        if (win_animatorstateinfo.normalizedTime >= 1.0f)
        {
            if (backAction != null)
            {
                backAction();
            }
            this.gameObject.SetActive(false);
        }
    }
}
