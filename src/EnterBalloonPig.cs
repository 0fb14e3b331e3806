/*
 * Enter state behaviour that shifts the balloon pig by adjustPos, shows its bodies and tweens it
 * over upTm to the player's X and targetH above the player, at the pig's bornPoint Z. When the
 * tween completes, the pig becomes vulnerable and its countdown starts. If the player is dead on
 * entry, no tween starts and neither is set here.
 */
using UnityEngine;
using DG.Tweening;

public class EnterBalloonPig : StateMachineBehaviour
{
	private BalloonPig target;
	public Vector3 adjustPos;
	public float upTm;
	public float targetH;
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
			target = animator.transform.parent.GetComponent<BalloonPig>();
		Vector3 pos = target.myTF.position + adjustPos;
		target.myTF.position = pos;
		target.SetBodys(true);
        if (!Player.self.isDead)
        {
            target.myTF.DOMove(new Vector3(Player.self.myTF.position.x, Player.self.myTF.position.y + targetH, target.bornPoint.z), upTm).OnComplete(() =>
            {
                target.BeInvincible = false;
                target.SetCountDown();
            });
        }
	}

}
