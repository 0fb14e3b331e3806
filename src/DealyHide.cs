/*
 * Hides its object either a fixed time after it is enabled or when myAnimator's layer-0 state
 * finishes, chosen by beDelayOnAniTM.
 */
using UnityEngine;

public class DealyHide : MonoBehaviour {

    public float delayHideTm;

	public bool beDelayOnAniTM = false;
    [KV.VisibilityWithBool("beDelayOnAniTM", true)]
    public Animator myAnimator;

	void OnEnable () {
		// Timer mode hands Tool.SetCoroutine a deactivate callback with delayHideTm on each
		// enable.
		if (!beDelayOnAniTM) {
			Tool.SetCoroutine (this, 
				() => {
					this.gameObject.SetActive (false); 
				}, 
				delayHideTm);
		}
    }
	void Update()
	{
		// Animator mode does nothing while myAnimator is unassigned.
		if (beDelayOnAniTM && myAnimator) {
			if (myAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
				this.gameObject.SetActive (false);
			}
		}
	}
}
