/*
 * First link of the pigs' defeat chain: after a pig's Down clip completes, the pig moves to
 * LandProvocation, which leads on to LandEscape. The state check ignores frames after the pig has
 * left Down.
 */
using UnityEngine;

public class DownPigShow : StateMachineBehaviour
{
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.Down)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.LandProvocation);
        }
    }
}
