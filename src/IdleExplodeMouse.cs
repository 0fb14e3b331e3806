/*
 * Reuses IdlePigNormal, but where that would attack it puts the enemy into Explode instead.
 */
using UnityEngine;

public class IdleExplodeMouse : IdlePigNormal {

    protected override void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.SetState(Enemy.StateEnum.Explode);
    }
	
}
