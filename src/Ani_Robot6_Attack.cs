using UnityEngine;

/// <summary>
/// Keeps the gun rotation updated every frame while the Attack state plays.
/// </summary>
public class Ani_Robot6_Attack : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    // // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("Attack"))
        {
            return;
        }
        Player.self.SetGunRotation();
    }

}
