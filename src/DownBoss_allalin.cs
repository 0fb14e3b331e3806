/*
 * Boss dive state. It waits waitTm seconds, then moves in a straight line toward downTargetPos,
 * which UpBoss_allalin sets, at downSpeed. When the travel time is up it enables attack3 and
 * switches to LandUp.
 */
using UnityEngine;

public class DownBoss_allalin : StateMachineBehaviour
{
	private BOSS_allalin target;
	public float waitTm;
	private float endWaitTm;
	public float downSpeed;
	private float endDownTm;
    private Vector3 dir;
    private bool isDown;
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();
		
		endWaitTm = waitTm + Tool.time;
        // The direction is fixed on entry, so later moves by the player do not change the dive.
        dir = target.downTargetPos - target.myTF.position;
		isDown = false;
    }

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
        if (target.curStateType != Enemy.StateEnum.Down)
            return;

        if(!isDown)
        {
            if (Tool.time >= endWaitTm)
            {
                isDown = true;
                // Travel time is distance over speed; for example, a 30-unit dive at downSpeed 15
                // ends 2 s later. The end is judged by time, not by position.
                endDownTm = Tool.time + dir.magnitude / downSpeed;
            }
        }

        if (isDown)
        {
            if (Tool.time >= endDownTm)
            {
                target.attack3.SetActive(true);
                target.SetState(Enemy.StateEnum.LandUp);
            }
            else
            {
                // Space.World keeps the boss's own rotation from bending the path.
                target.myTF.Translate(dir.normalized * downSpeed * Tool.deltaTime, Space.World);
            }
        }
	}
}
