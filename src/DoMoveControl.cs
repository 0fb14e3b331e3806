/*
 * Tweens local position by addLocalMoveV3 from the Awake-time position on every enable, with
 * optional infinite looping and unscaled time. OnDisable kills the tween.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl:MonoBehaviour {
	private Transform ThisTF;
	private Vector3 InitLocalPositionV3;
	public Vector3 addLocalMoveV3;
	public bool isLoop;
	public bool isUnscaled;
	public LoopType _looptype =  LoopType.Yoyo;
	public float time = 1;
	public Ease ease;

	void Awake () {
		ThisTF = transform;
		InitLocalPositionV3 = ThisTF.localPosition;
	}
	void  OnEnable () {
		ThisTF.localPosition =  InitLocalPositionV3;
	  // Leaving the ease as Unset in the Inspector falls back to InOutQuad.
	  Tweener	tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(ease == Ease.Unset ? Ease.InOutQuad : ease);
		if (isLoop) {
			tweener.SetLoops(-1,_looptype);
		}
		if (isUnscaled) {
			tweener.SetUpdate(true);
		}
	}
	void OnDisable () {
		ThisTF.DOKill();
	}
}
