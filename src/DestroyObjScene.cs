/*
 * Turns a static scene prop into a falling physics object when it is hit, then watches it until it
 * stops moving. Start registers the instance in Data.self.curDestroyObj. SetReceiveAttack runs the
 * base Biont handling, then enables gravity, pushes the prop with destroyFouce and releases the
 * extra rigidbodies. Update then tracks the position, and once the fall settles it unregisters the
 * prop and clears it as the shooting and auto-attack target.
 */
using UnityEngine;

public class DestroyObjScene:Biont {
	[CNName("摧毁使用的力")]
	public Vector3 destroyFouce;
	private Vector3 recordFirstPosition;
	private bool isStartDown;
	[CNName("射击点")]
	public Transform shootTargetPoint;
	private Rigidbody mRigibady;
	public Rigidbody[] desObjRigibady;
	/// <summary>
	/// The first settle check runs 0.1 s after the fall is detected; later checks run every 0.5 s.
	/// </summary>
	private float recordTime = 0.1f;
	void Start() {
		InitDecorate();
	}
	void Update() {
		CheckDownGround();
	}
	void InitDecorate() {
		myTF = transform;
		Data.self.curDestroyObj.Add (this);
		recordFirstPosition = transform.position;
		mRigibady = GetComponent<Rigidbody>();
	}

	void DestroyObj() {
		if (mRigibady) {
			mRigibady.useGravity = true;
			mRigibady.AddForce(destroyFouce);
		}
		for (int i = 0; i < desObjRigibady.Length; i++) {
			// Turning off isKinematic hands these parts over to physics so they can fall with the
			// main body.
			desObjRigibady[i].isKinematic = false;
		}
	}
	public override void SetReceiveAttack (int attack,Vector3 force,bool isCrit,HurtType hurtType = HurtType.Red,float debuffTm = 0,bool isSetDeadLine = false){
		base.SetReceiveAttack (attack, force, isCrit, hurtType, debuffTm, isSetDeadLine);
		DestroyObj ();
	}
	/// <summary>
	/// Works in two phases. Before the fall, any move over 0.2 units since the last frame starts
	/// it. After that, every 0.5 s the position is compared with the previous sample, and a move of
	/// at most 0.2 units ends the fall. Example: 0.05 units moved in 0.5 s means the fall is over.
	/// </summary>
	void CheckDownGround() {
		if (!isStartDown) {
			isStartDown = Vector3.Distance(transform.position,recordFirstPosition) > 0.2f;
			recordFirstPosition = transform.position;
		}else {
			recordTime -= Time.deltaTime;
			if (recordTime <= 0) {
				recordTime = 0.5f;
				if (Vector3.Distance(transform.position,recordFirstPosition) <= 0.2f) {
					WDebug.WLog("倾倒结束");
					Data.self.curDestroyObj.Remove(this);
					isStartDown = false;
					FollowC.self.existShootBiont = null;
					Player.self.AutoAttackEnemy = null;
				}else {
					recordFirstPosition = transform.position;
				}
			}
		}
	}
}
