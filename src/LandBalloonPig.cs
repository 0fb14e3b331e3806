/*
 * Landing state for BalloonPig. Entering switches the shooting target to the landed position.
 * After the clip's first full play it marks the pig as landed and vulnerable, turns on gravity,
 * hides the shadow and moves to Idle.
 */
using UnityEngine;

/// <summary>
/// 气球猪落地
/// </summary>
public class LandBalloonPig : StateMachineBehaviour {

    private BalloonPig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BalloonPig>();
        }
        // Switched on entry so that shots aimed during the landing already use the landed
        // position.
        target.shoottarpos = target.shootTarPosOnLand;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Land)
        {
            return;
        }


        if (stateInfo.normalizedTime >= 1) 
        {
            target.isLand = true;
            target.BeInvincible = false;
            target.myRigidbody.useGravity = true;
            target.shadowTF.gameObject.SetActive(false);
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
