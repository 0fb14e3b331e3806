/*
 * Enter behaviour that drops the balloon pig from above the player. On entry it is placed at the
 * player's position plus adjustPos, keeping its own Z. Each frame it then sinks at moveDownSpeed
 * until it is within targetH above the player, where it stops, becomes vulnerable and starts its
 * countdown.
 */
using UnityEngine;

public class EnterBalloonPigDown : StateMachineBehaviour
{
		private BalloonPig target;
		public Vector3 adjustPos;
		public float targetH;
		public float moveDownSpeed;
		private float speed;
		bool isReachTarget;
		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				if (target == null)
						target = animator.transform.parent.GetComponent<BalloonPig>();
				Vector3 pos = Player.self.myTF.position + adjustPos;
				pos.z = target.myTF.position.z;
				target.myTF.position = pos;
				speed = moveDownSpeed;
				isReachTarget = false;
				target.SetBodys(true);
		}

		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				if (target == null)
				{
						OnStateEnter(animator, stateInfo, layerIndex);
						return;
				}
				if (target.curStateType != BalloonPig.StateEnum.Enter)
						return;
				target.myTF.Translate(Vector3.down * speed * Tool.deltaTime);
				if (!isReachTarget)
				{
						// Checking BeInvincible as well makes this fire once per descent, and the
						// pig can overshoot by one frame's travel. Example: with targetH 3 and the
						// player at y 0, it stops on the first frame its Y is 3 or less.
						if (target.myTF.position.y - Player.self.myTF.position.y <= targetH && target.BeInvincible)
						{
								isReachTarget = true;
								target.BeInvincible = false;
								speed = 0;
								target.SetCountDown();
						}
				}
		}
}
