/*
 * Sets initAniOver once layer 0 of its Animator finishes its current state, or at once when there
 * is no Animator; nothing here clears the flag again.
 */
using System;
using UnityEngine;

/// <summary>
/// 主菜单的初始动画：动画播完后initAniOver为true，主菜单才弹出登录奖励等界面和开始按钮动画
/// </summary>
public class MainMenuInitAni : MonoBehaviour
{
    [NonSerialized]
    public bool initAniOver;

    Animator initAni;

    void Awake()
    {
        initAni = GetComponent<Animator>();
    }

    void Update()
    {
        if (initAniOver) return;
        // 没有动画机就没有要等的动画
        if (initAni == null || initAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            initAniOver = true;
        }
    }
}
