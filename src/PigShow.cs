/*
 * Wraps one pig's animator. SetState writes the ShowEnum as the integer StateI, and the special
 * states first set a variant index (StartI, MiddleI or EndI). State behaviours read curShowEnum to
 * know when to advance, and ThreePigMgr drives all pigs together. Awake records the original
 * parent and local position, so enabling again after SetDead restores the pig and sets Idle.
 */
using UnityEngine;

public class PigShow : MonoBehaviour
{
    public enum ShowEnum
    {
        None = 0,
        SpecialEnd = 1,
        SpecialStart = 2,
        Hurt = 3,
        Idle = 4,
        ComeProvocation = 5,
        CarProvocation = 6,
        Down = 7,
        LandEscape = 8,
        LandProvocation = 9,
        SpecialMiddle = 10
    }
    private Transform myTF;

    private Animator animator;

    [System.NonSerialized]
    public ShowEnum curShowEnum;

    private Transform oriParent;
    private Vector3 oriLocalPos;

    private int curEndI;
    private int curStartI;
    private int curMiddleI;

    [System.NonSerialized]
    public BossShoePig bossShoePig;

    /// <summary>
    /// Slot number read by the state behaviours: id 0 decides SpecialEnd follow-ups and drives the
    /// escape, and id 2 launches volleys from SpecialStart.
    /// </summary>
    public int id;

    private void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        oriParent = myTF.parent;
        oriLocalPos = myTF.localPosition;
    }

    private void OnEnable()
    {
        myTF.SetParent(oriParent);
        myTF.localPosition = oriLocalPos;
        SetState(ShowEnum.Idle);
    }

    public void SetState(ShowEnum showEnum)
    {
        // Same-state calls are ignored, so the animator is not touched and a variant index passed
        // with the current special state is not applied.
        if (curShowEnum == showEnum)
        {
            return;
        }
        switch (showEnum)
        {
            case ShowEnum.SpecialEnd:
                animator.SetInteger("EndI", curEndI);
                break;
            case ShowEnum.SpecialStart:
                animator.SetInteger("StartI", curStartI);
                break;
            case ShowEnum.SpecialMiddle:
                animator.SetInteger("MiddleI", curMiddleI);
                break;
            default:
                break;
        }
        // Enum values double as the StateI integers; for example, Down sends 7.
        animator.SetInteger("StateI", (int)showEnum);
        curShowEnum = showEnum;
    }

    public void SetSpecialEnd(int index)
    {
        curEndI = index;
        SetState(ShowEnum.SpecialEnd);
    }

    public void SetSpecialStart(int index)
    {
        curStartI = index;
        SetState(ShowEnum.SpecialStart);
    }

    public void SetSpecialMiddle(int index)
    {
        curMiddleI = index;
        SetState(ShowEnum.SpecialMiddle);
    }

    public void SetBoss(BossShoePig boss)
    {
        bossShoePig = boss;
    }

    /// <summary>
    /// Parks the pig at the given parent's origin with zero rotation; OnEnable undoes this.
    /// </summary>
    public void SetDead(Transform parent)
    {
        myTF.SetParent(parent);
        myTF.localPosition = Vector3.zero;
        myTF.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
