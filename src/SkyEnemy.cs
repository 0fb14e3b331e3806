/*
 * Flying enemy that ignores gravity and spawns flyheigh above the player. It prefers a living pet
 * as its target, never creates a bubble and reacts only to Red and HardHurt hits.
 */
using UnityEngine;

public class SkyEnemy : Enemy
{
		public float flyheigh;
   
		protected override void SubOnEnable()
		{
				myRigidbody.useGravity = false;
				Tool.SetPositionY(myTF, Player.self.myTF.position.y + flyheigh);
				
				base.SubOnEnable();
		}
		/// <summary>
		/// 天空怪物 不生气 目标优先宠物
		/// </summary>
		public override void SetAttackTarget()
		{
				if (FollowC.self && !FollowC.self.isDead)
				{
						attackTargetObj = FollowC.self;
				}
				else
				{
						base.SetAttackTarget();
				}
		}

		protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
		{
				// No new debuff is applied while the enemy is in Up or Adsorption, or while it
				// already carries a debuff.
				if (curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption || curDebuffType != HurtType.NON)
						return;
				switch (hurtType)
				{
						case HurtType.Red:
								SetTurnRed();
								break;
						case HurtType.HardHurt:
								SetState(StateEnum.Hurt);
								break;

						default:
								break;
				}
		}

		/// <summary>
		/// 天空生物不生气
		/// </summary>
		public override bool CreateBubble()
		{
				return false;
		}
}
