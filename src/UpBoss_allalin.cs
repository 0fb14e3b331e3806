using UnityEngine;

/// <summary>
/// Rises by moveTarget in world space, then marks the player's position and starts the slam.
/// </summary>
public class UpBoss_allalin : StateMachineBehaviour
{
	private BOSS_allalin target;

	public Vector3 moveTarget;
	public float moveSpeed;
	private float endMoveTm;

    public GameObject yuJing;

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
			target = animator.transform.parent.GetComponent<BOSS_allalin>();
		
		// Rise time is length over speed, e.g. a length-10 moveTarget at 5 per second takes 2
		// seconds.
		float time = moveTarget.magnitude / moveSpeed;
		endMoveTm = time + Tool.time;

        target.myRigidbody.useGravity = false;
        target.shadowTF.gameObject.SetActive(false);
		target.isInSky = true;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateEnum.Up)
			return;

		if(Tool.time >= endMoveTm)
		{
            // The landing spot is the player's position when the rise ends, and the warning marker
            // is spawned there.
            target.downTargetPos = Player.self.myTF.position;
			Data.self.objectPool.SetSpawn(yuJing, target.downTargetPos, Quaternion.identity, null, true);
            target.SetState (Enemy.StateEnum.Down);
        }
		else
		 	target.myTF.Translate(this.moveTarget.normalized * moveSpeed * Tool.deltaTime, Space.World);
	}
}
