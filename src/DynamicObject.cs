/*
 * Sends a weather type to the animator's StateI only when it changes; because curType starts at
 * the enum default, setting that value first never reaches the animator.
 */
using UnityEngine;

public class DynamicObject : MonoBehaviour {

    weatherType curType;
    Animator animator;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void SetState(weatherType type)
    {
        if(curType == type)
        {
            return;
        }

        curType = type;

        animator.SetInteger("StateI", (int)type);
    }
}
