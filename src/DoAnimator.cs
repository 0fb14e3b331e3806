/*
 * Shows, hides or pauses an Animator in cycles set by aniShowType. OnEnable can first wait
 * startTime through Data.self.GameDelayTime before switching the animator on. For the interval
 * types, Update lets the animator run for continueTimes normalized loops and then switches it off:
 * INTERVAL_APPEAR hides the object and INTERVAL_PLAY disables the Animator. It then starts
 * IntervalTimeDelay, which switches the animator back on after intervalTime. beIntervalTime and
 * startintervaltime make sure only one delay coroutine runs during each pause.
 */
using UnityEngine;
using System.Collections;

public class DoAnimator : MonoBehaviour {
	public Animator thisAni;
	public AnimatorShowType aniShowType;
	public float startTime;
	public float continueTimes;
	public float intervalTime;
	public bool beAlwaysShow;
	private AnimatorStateInfo curAnimatorStateInfo;
	private bool bestartani;
	private bool ani;

	private bool beIntervalTime;
	private bool startintervaltime;

	/// <summary>
	/// Whole number of loops already played when the current play phase began; each phase ends
	/// continueTimes loops after this mark.
	/// </summary>
	private int normalizedTime;
	void OnEnable(){
		beIntervalTime = true;
		startintervaltime = false;
		normalizedTime = 0;
		// A zero startTime starts the cycle at once; otherwise the animator stays off until
		// StartTimesDelay finishes.
		if (startTime == 0) {
			bestartani = false;
			initTimes();
		} else {
			bestartani= true;
			thisAni.gameObject.SetActive(beAlwaysShow);
			thisAni.enabled = true;
			ani = true;
			StartCoroutine(StartTimesDelay());
		}
	}
	void initTimes(){
		if (aniShowType == AnimatorShowType.ALWAYS_Show) {
			thisAni.enabled = true;
			thisAni.gameObject.SetActive(true);
		} else if (aniShowType == AnimatorShowType.INTERVAL_APPEAR) {
			thisAni.enabled = true;
			thisAni.gameObject.SetActive(true);
		} else if (aniShowType == AnimatorShowType.INTERVAL_PLAY) {
			thisAni.enabled = true;
			thisAni.gameObject.SetActive(true);
		}
	}
	void Update () {
		UpdateAnimator();
	}
	void UpdateAnimator(){
		// During the start delay, the first Update disables the Animator and sets the object's
		// visibility to beAlwaysShow. The enable done in OnEnable therefore lasts only one frame.
		if (bestartani) {
			if(ani){
				ani = false;
				thisAni.gameObject.SetActive(beAlwaysShow);
				thisAni.enabled = false;
			}
		} else {
			if(aniShowType == AnimatorShowType.INTERVAL_PLAY || aniShowType == AnimatorShowType.INTERVAL_APPEAR){
				if(!beIntervalTime){
					if(!startintervaltime){
						startintervaltime =true;
						StartCoroutine(IntervalTimeDelay());
					}
					// Nothing else runs while the interval delay is pending.
					return;
				}
				curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
				// Example: normalizedTime 2 and continueTimes 1.5 stop the play phase when the
				// state reaches 3.5.
				if(curAnimatorStateInfo.normalizedTime >=	normalizedTime + continueTimes){
					beIntervalTime = false;
					if(aniShowType == AnimatorShowType.INTERVAL_APPEAR){
						thisAni.gameObject.SetActive(false);
					}else if(aniShowType == AnimatorShowType.INTERVAL_PLAY){
						thisAni.enabled = false;
					}
				}
			}
		}
	}
	IEnumerator StartTimesDelay(){
		yield return StartCoroutine(Data.self.GameDelayTime(startTime));
		bestartani = false;
		initTimes();
	}
	IEnumerator IntervalTimeDelay(){
		if (Data.self) {
				yield return StartCoroutine (Data.self.GameDelayTime (intervalTime));
				beIntervalTime = true;
				startintervaltime = false;
				if (aniShowType == AnimatorShowType.INTERVAL_APPEAR) {
						thisAni.gameObject.SetActive (true);
				} else if (aniShowType == AnimatorShowType.INTERVAL_PLAY) {
						thisAni.enabled = true;
						// The state is read again after re-enabling, so the next play phase counts
						// from the current whole loop. Example: a state at 3.7 gives 3.
						curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo (0);
						normalizedTime = (int)curAnimatorStateInfo.normalizedTime;
				}
				
		}
	}
}
