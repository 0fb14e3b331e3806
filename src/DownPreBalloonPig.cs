/*
 * Animator state behaviour for the balloon pig's DownPre state. On entry it plays the pop sound,
 * hides the balloon and shows the burst effect. Once the state's clip has played through, it
 * switches the pig to FlyDown.
 */
using UnityEngine;

public class DownPreBalloonPig : StateMachineBehaviour
{
		private BalloonPig target;
    public AudioClip qiqiuBOMAC;     //气球爆炸    

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				if (target == null)
						target = animator.transform.parent.GetComponent<BalloonPig>();
        if (qiqiuBOMAC)
        {
            SoundEffectMgr.self.SetPlayEffectAC(qiqiuBOMAC);
        }
				if (target.ball)
						target.ball.SetActive(false);
				if (target.ballBomEffect)
						target.ballBomEffect.gameObject.SetActive(true);
		}

		override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				if (target == null)
				{
						OnStateEnter(animator, stateInfo, layerIndex);
						return;
				}
				// Skips frames after the pig's own state has moved on from DownPre.
				if (target.curStateType != BalloonPig.StateEnum.DownPre)
						return;
				if (stateInfo.normalizedTime >= 1)
				{

						target.SetState(BalloonPig.StateEnum.FlyDown);
				}
		}
}
