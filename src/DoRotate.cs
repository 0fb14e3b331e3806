/*
 * On enable, tweens the local Euler angles to RotateV3 and allows turns past 360 degrees.
 * OnDisable kills the tween and restores the Awake-time angles, so the next enable starts from the
 * same orientation.
 */
using UnityEngine;
using DG.Tweening;
 
public class DoRotate : MonoBehaviour {
	private Transform ThisTF;
	private Vector3 InitV3;
	public Vector3 RotateV3;
	public bool IsLoop;
	public LoopType _looptype;
	public bool isUnscaled;
	[CNName("运动形式")]
	public Ease moveEase;
	[CNName("以速度为运动模式")]
	public bool isSetSpeed;
	public float time = 1; 
	void Awake()
	{
		ThisTF = transform;
		InitV3 = ThisTF.localEulerAngles;
	}

	void OnEnable()
	{
	  Tweener tweener = ThisTF.DOLocalRotate(RotateV3,time,DG.Tweening.RotateMode.FastBeyond360);
		if (isSetSpeed) {
			// With this set, DOTween reads time as a speed instead of a duration.
			tweener.SetSpeedBased();
		}
		if (IsLoop) {
			// moveEase is applied only when looping.
			tweener.SetEase(moveEase).SetLoops(-1,_looptype);
		}
		if (isUnscaled) {
			tweener.SetUpdate(true);
		}
	}
	void OnDisable(){
		ThisTF.DOKill();
		ThisTF.localEulerAngles = InitV3;
	}

}
