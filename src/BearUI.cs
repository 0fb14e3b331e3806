/*
 * Drives a child Animator between idle and pose states through integer parameters. Each frame it
 * checks the current state, and once a pose clip has played through it returns to idle.
 */
using UnityEngine;

public class BearUI : MonoBehaviour {

    public enum StateType
    {
        None,
        Idle,
        Pose
    }

    Animator animator;

    StateType curStateType;

    AnimatorStateInfo stateInfo;

    public int idleI;
    public int poseI;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        SetStateType(StateType.Idle);
    }

    void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        CheckState();
    }

    public void SetStateType(StateType state)
    {
        SetAnimator(state);
    }

    void SetAnimator(StateType state)
    {
        switch (state)
        {
            case StateType.Idle:
                animator.SetInteger("IdleI", idleI);
                break;
            case StateType.Pose:
                animator.SetInteger("PoseI", poseI);
                break;
        }
        // StateI gets the enum's numeric value (Idle 1, Pose 2), so the animator's transitions key
        // on these numbers. None (0) sets only StateI.
        animator.SetInteger("StateI", (int)state);
        curStateType = state;
    }

    void CheckState()
    {
        switch (curStateType)
        {
            case StateType.Pose:
                     // normalizedTime reaches 1 at the end of the clip's first loop. The state
                     // name must match "Pose" plus poseI, for example "Pose3" when poseI is 3.
                     if (stateInfo.IsName("Pose" + poseI) && stateInfo.normalizedTime >= 1)
                     {
                         SetStateType(StateType.Idle);
                     }
                break;
        }

    
  


        
    }
}
