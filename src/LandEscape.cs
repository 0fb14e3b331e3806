/*
 * Final defeat state for the pigs. Entering sets a deadline escapeTm seconds ahead, so escapeTm 2
 * entered at time 10 ends at 12. In the LandEscape1 state, each update sets StateI to -1 and
 * drives the boss forward at escapeSpeed until the deadline, then calls SetOverEscape.
 */
using UnityEngine;

public class LandEscape : StateMachineBehaviour
{
    private PigShow target;

    public float escapeTm = 2;
    private float endTm;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
        endTm = escapeTm + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.LandEscape)
        {
            return;
        }

         if (!stateInfo.IsName("LandEscape1"))
         {
             return;
         }

        animator.SetInteger("StateI", -1);

        // Only pig 0 moves the boss and ends the escape, so the move and SetOverEscape happen once
        // per frame rather than once per pig.
        if (target.id > 0)
        {
            return;
        }
		target.bossShoePig.myTF.Translate(Vector3.forward* target.bossShoePig.escapeSpeed * Tool.deltaTime);
        if (Tool.time >= endTm)
        {
            target.bossShoePig.SetOverEscape();
        }
    }
}
