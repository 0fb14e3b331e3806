/*
 * Animator state behaviour that pins an enemy to a tornado while its state is Adsorption. Entry
 * caches the Enemy on the animator's parent and hides its shadow. Each update copies the tornado
 * centre's x, z and rotation onto the enemy, and exit shows the shadow again.
 */
using UnityEngine;

/// <summary> 被龙卷风吸附 </summary>
public class AdsorptionPigNormal : StateMachineBehaviour
{
    private Enemy target;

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
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Adsorption)
            return;

        Transform centerTF = target.tornado.MiddleCenterTF;
        // Only x and z follow the tornado centre; y stays the enemy's own, so only horizontal
        // position is pinned.
        target.myTF.position = new Vector3(centerTF.position.x, target.myTF.position.y, centerTF.position.z);
        target.myTF.rotation = centerTF.rotation;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.shadowTF)
        {
            target.shadowTF.gameObject.SetActive(true);
        }
    }
}
