/*
 * Defines a special enemy that carries a ball object, plus its Dead animation state. The Dead
 * state swaps the ball for an optional burst effect and removes the health bar display. After one
 * full play of the clip it hands over to Down.
 */
using UnityEngine;
public class DaZuiEnemy : SpecialEnemy
{
    public GameObject ball;
    public Transform ballBomEffect;
    protected override void SubInit()
    {
        // A reused enemy starts whole: the ball is shown again and any burst effect hidden;
        // ballBomEffect is optional and may be unset.
        ball.gameObject.SetActive(true);
        if (ballBomEffect)
        {
            ballBomEffect.gameObject.SetActive(false);
        }
    }
}
public class DeadDaZui : StateMachineBehaviour
{
    DaZuiEnemy target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<DaZuiEnemy>();
        }
        target.ball.SetActive(false);
        if (target.ballBomEffect)
        {
            target.ballBomEffect.gameObject.SetActive(true);
        }
        target.myShowHpBar.SetDispose();
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Dead)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            // normalizedTime reaches 1 when the death clip has played through once.
            target.SetState(ObjectBase.StateEnum.Down);
        }
    }
}
