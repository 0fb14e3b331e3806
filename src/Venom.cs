/*
 * Drives this object's Animator from a state enum: callers set curStartI, curAttackI or curHappyI
 * first, then SetStateType copies the matching index to the Animator and writes the state number
 * to StateI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LSDK;

public class Venom : MonoBehaviour
{
    public enum StateType
    {
        None,
        /// <summary>
        /// 空中移动
        /// </summary>
        SkyMove,
        FlyMoveIn,
        AttackStart, //攻击前摇
        Attack,
        Happy,
        Hurt,
        Dead
    }

    private StateType curStateType;
    private Animator animator;

    [NonSerialized]
    public int curAttackI;
    [NonSerialized]
    public int curHappyI;
    [NonSerialized]
    public int curStartI;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    public void SetStateType(StateType stateType)
    {
        switch(stateType)
        {
            // Only these three states send an index; the others leave earlier index values in the
            // Animator unchanged.
            case StateType.AttackStart:
                animator.SetInteger("StartI", curStartI);
                break;
            case StateType.Attack:
                animator.SetInteger("AttackI", curAttackI);
                break;
            case StateType.Happy:
                animator.SetInteger("HappyI", curHappyI);
                break;
        }

        curStateType = stateType;
        // StateI gets the enum's position, e.g. Attack sends 4, so reordering the enum changes the
        // values the Animator receives.
        animator.SetInteger("StateI", (int)curStateType);

    }
}
