/*
 * Tweens the object's local position by addLocalMoveV3 from the position it had in Awake, every
 * time it is enabled. The tween can loop forever, run on unscaled time, and pause for
 * loopdelaytime after each stilltime seconds. OnDisable kills the tweens on the transform.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DoMove:MonoBehaviour {
	private Transform ThisTF;
	private Vector3 InitLocalPositionV3;
	public Vector3 addLocalMoveV3;
	public bool isLoop;
	public bool isUnscaled;
	public LoopType _looptype =  LoopType.Yoyo;
	public float loopdelaytime;
	public float time = 1;
	public float stilltime;

	private Tweener tweener;
	void Awake () {
		ThisTF = transform;
		InitLocalPositionV3 = ThisTF.localPosition;
	}
	void  OnEnable () {
		// Resetting first keeps each enable from starting at a drifted position.
		ThisTF.localPosition =  InitLocalPositionV3;
	 tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(Ease.InOutQuad);
		if (isLoop) {
			tweener.SetLoops(-1,_looptype);
		}
		if (isUnscaled) {
			tweener.SetUpdate(true);
		}
		// The pause cycle needs both delays nonzero, and ShowDelayTime also needs stilltime above
		// zero.
		if (loopdelaytime != 0 && stilltime != 0) {
			
		StartCoroutine(ShowDelayTime());
		}
	}
	void OnDisable () {
		ThisTF.DOKill();
	}
	IEnumerator ShowDelayTime(){
		if (stilltime > 0) {
		
			yield return StartCoroutine(Data.self.GameDelayTime(stilltime));
			tweener.Pause();
			yield return StartCoroutine(Data.self.GameDelayTime(loopdelaytime));
			tweener.Play();
			// Starts itself again for the next pause.
			StartCoroutine(ShowDelayTime());
		}
	}
}
