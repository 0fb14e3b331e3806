using UnityEngine;

/// <summary>
/// Walks the boss back along z to stayPos at backSpeed.
/// </summary>
public class BackBoss_allalin : StateMachineBehaviour
{
    private BOSS_allalin target;
    private float endTm;
	public  float backSpeed = 15f;

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();

        float apart = Mathf.Abs(target.stayPos.z- target.myTF.position.z);
        // Duration is fixed on entry, e.g. 30 units at 15 per second gives 2 seconds; it moves
        // along local back without aiming at stayPos.
        float time = apart / backSpeed;
        endTm = time + Tool.time;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
        if (target.curStateType != Enemy.StateEnum.Back)
            return;

        if (Tool.time >= endTm)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        {
            target.myTF.Translate(Vector3.back * backSpeed * Tool.deltaTime);
        }
	}
}
