/*
 * After death, sinks a DaZui enemy downward at downSpeed units per second and deactivates it
 * delayDeadTm seconds after it enters Down.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;

public class DownDaZui : StateMachineBehaviour
{
    DaZuiEnemy target;
    float deadTm;
    public float downSpeed = 10;
    public float delayDeadTm = 2f;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<DaZuiEnemy>();
        }
        // The deadline is absolute game time; for example, entering at time 5 with the default 2
        // gives 7.
        deadTm = delayDeadTm + Tool.time;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Down)
        {
            return;
        }
        // Translate without a Space argument moves in local space, so "down" follows the enemy's
        // own rotation.
        target.myTF.Translate(Vector3.down * downSpeed * Tool.deltaTime);
        if (Tool.time >= deadTm)
        {
            target.gameObject.SetActive(false);
        }
    }
}
