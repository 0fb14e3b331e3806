/*
 * Only caches the Enemy on the animator's parent on entry; it adds no per-frame behaviour.
 */
using UnityEngine;

public class DizzyPigNormal : StateMachineBehaviour
{
    private Enemy target;
    

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();

        }
    }




}
