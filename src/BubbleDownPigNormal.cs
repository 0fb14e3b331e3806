/*
 * Drops a bubbled enemy at bubbleDownSpeed units per second while its state is BubbleDown. On
 * reaching the player's height it regains gravity and moves from the sky list back to the ground
 * list. It then shows its shadow again and switches to Hurt.
 */
using UnityEngine;

/// <summary> 气泡掉落 </summary>
public class BubbleDownPigNormal : StateMachineBehaviour
{
    private Enemy target;

    public float bubbleDownSpeed = 70;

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

        if (target.curStateType != Enemy.StateEnum.BubbleDown)
            return;

        // Translate works in the enemy's local space, so it falls along its own down axis.
        target.myTF.Translate(Vector3.down * bubbleDownSpeed * Tool.deltaTime);
        if (target.myTF.position.y <= Player.self.myTF.position.y)
        {
            target.myRigidbody.useGravity = true;
            Data.self.curSkyEnemyBionts.Remove(target);
            Data.self.curGroundEnemyBionts.Add(target);
            if (target.shadowTF)
            {
                target.shadowTF.gameObject.SetActive(true);
            }
            target.SetState(Enemy.StateEnum.Hurt);
        }
    }
}
