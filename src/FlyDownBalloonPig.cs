/*
 * Moves the enemy straight down at fallDownSpeed each frame while it is in FlyDown. It switches
 * the enemy to Land once its Y reaches the player's Y or goes below it.
 */
using UnityEngine;

public class FlyDownBalloonPig : StateMachineBehaviour
{
		private Enemy target;
		public float fallDownSpeed;
		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				if (target == null)
						target = animator.transform.parent.GetComponent<Enemy>();
		}

		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				if (target == null)
				{
						OnStateEnter(animator, stateInfo, layerIndex);
						return;
				}
				if (target.curStateType != Enemy.StateEnum.FlyDown)
						return;
				target.myTF.Translate(Vector3.down * fallDownSpeed * Tool.deltaTime);
				// The player's Y serves as the ground height here.
				if (target.myTF.position.y <= Player.self.myTF.position.y)
				{
						target.SetState(Enemy.StateEnum.Land);
				}
		}
}
