/*
 * Holds an enemy in ComeIdle until it wakes, then sets its facing and hands off through
 * SetComeState. It wakes when its z distance to the player falls under detectionRadius. Once
 * isAwake is set, the distance test no longer matters.
 */
using UnityEngine;

public class ComeIdlePigNormal : StateMachineBehaviour
{
    protected Enemy target;
    

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.ComeIdle)
            return;

        if (Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z) < target.detectionRadius || target.isAwake)
        {
            target.isAwake = true;
            if (target.isNeedRotate)
            {
                // Looks along z only, toward the player's side: a player at greater z gives
                // forward, a smaller z gives back.
                target.myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Player.self.myTF.position.z - target.myTF.position.z));
            }

            // Facing is mirrored on the animator's transform. isMonster7 enemies flip the y Euler
            // angle and others flip the x scale, both rebuilt from the stored initial values.
            if (!target.IsFaceRight)
            {
                if (target.isMonster7)
                {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, -target.initAngle.y, target.initAngle.z);
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);
                }
            }
            else
            {
                if (target.isMonster7)
                {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, target.initAngle.y, target.initAngle.z);
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(target.initScale.x, target.initScale.y, target.initScale.z);
                }
            }
             target.SetComeState();
        }
    }
}
