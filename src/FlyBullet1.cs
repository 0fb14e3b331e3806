/*
 * Flies a pooled bullet along a sine wave in the y–z plane. OnEnable stores the starting height
 * and resets the speed. Update recycles the bullet on timeout or when it leaves the camera's z
 * view, then checks for hits and moves it. Player and support-plane bullets test HitTargetBiont by
 * z and y distance against its collider radius, or IsFront; other bullets raycast.
 * SetTriggerOperate plays the hit sound, spawns effects and recycles the bullet.
 */
using UnityEngine;

public class FlyBullet1 : FlyBullet {

	public float moveSpeedY;
	public float accelerationY;
	public float maxDisY;
	public bool isPositive = true;
	private float originY;
	protected override void OnEnable () {
		base.OnEnable ();
		originY = transform.position.y;
		curMoveSpeed = moveSpeed;
	}

	[CNName("振幅")]
	public float a;
	[CNName("周期")]
	public float b;
	[CNName("x开始比0拖后的弧度值")]
	public float c;
	[CNName("Y轴偏移")]
	public float d;
	[CNName("显示路径")]
	public bool showLine;
	[CNName("是否改变朝向")]
	public bool isLookAt;
	protected override void Update () {
		// && binds tighter than ||, so either the timeout or leaving the view is enough.
		if (isAutoDestroy && curAutoDestroyDelayTime <= Tool.time || !CameraMgr.self.IsInCameraViewZ(myTF.position.z)) {
			if(destroyEffectObj != null){
				GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,myTF.position,Quaternion.identity,null,true);
			}
			Pool.SetRecycleOrDestroy(gameObject);
		}
		
		if (selfType == SelfType.Player || selfType == SelfType.SupportPlane) {
			if (selfType == SelfType.Player) {
				HitTargetBiont = Player.self.AutoAttackEnemy;
			}
			if (HitTargetBiont != null) {
				if((Mathf.Abs(myTF.position.z - HitTargetBiont.bodyCenterV3.z) <= HitTargetBiont.GetCapsuleCollider().radius &&
				   Mathf.Abs(myTF.position.y - HitTargetBiont.bodyCenterV3.y) <= HitTargetBiont.GetCapsuleCollider().radius) || IsFront()){
					if (!HitTargetBiont.isDead && !HitTargetBiont.BeInvincible) {
						HitTargetBiont.SetReceiveAttack(curAttack,Vector3.zero,isCirticl);
						Vector3 tempPos = Vector3.zero;
								if(selfType == SelfType.Player){
									Player.self.SetAddAnger();
							}
							tempPos = HitTargetBiont.GetShootTarPos();
						SetTriggerOperate(tempPos);
					}
				}
			}
		}else if (Physics.Raycast (myTF.position,myTF.forward,out Hit,curMoveSpeed * Tool.deltaTime,curLayMask)) {
			HitBiont = Hit.transform.gameObject.GetComponent<Biont>();
			if(HitBiont != null){
				HitBiont.SetReceiveAttack(curAttack,Vector3.zero,isCirticl);
			}
			SetTriggerOperate(myTF.position);
		}
		// Vector3.Slerp blends the two positions as vectors by angle and length, taking the
		// halfway point. This does not follow a straight line.
		Vector3 dir = Vector3.Slerp(transform.position,GetPos(),0.5f);
		fixAngle(dir);
		transform.position = dir;
		
		
		if (showLine) {
			Debug.DrawLine(transform.position,GetPos(),Color.green,10);
		}
		
		
	}
	/// <summary>
	/// Without isLookAt, any rotation snaps to face +z or −z, chosen by the sign of the current
	/// forward z.
	/// </summary>
	void fixAngle(Vector3 pos){
		if (isLookAt) {
			transform.LookAt(pos);
		}else {
			if (transform.localRotation.eulerAngles != Vector3.zero) {
				if(transform.forward.z < 0){
					transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
				}else{
					transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
				}
			}
		}
	}
	
	Vector3 GetPos(){
		Vector3 posV3 = new Vector3();
		// Advances one frame along z at curMoveSpeed plus acceleration; this method never changes
		// curMoveSpeed.
		posV3.z = transform.position.z + (curMoveSpeed + acceleration) * transform.forward.z * Time.deltaTime;
		// y = a·sin(b·z + c + shift) + originY + d, with a period of 2π/b. When isPositive is
		// false, π/(2b) is added to the sine argument. Example: a=1, b=1, c=0 at z=0 gives
		// originY+d, or originY+d+1 with the shift.
		posV3.y = a * Mathf.Sin(b * posV3.z + c + (isPositive? 0:(Mathf.PI) /(b * 2))) + originY + d;
		posV3.x = 0;
		return posV3;
	}
	/// <summary>
	/// Plays the hit sound, spawns the hit effect at pos and the destroy effect at the bullet, then
	/// recycles the bullet.
	/// </summary>
	protected void SetTriggerOperate(Vector3 pos){
		if (hitBiontAC != null) {
			SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
		}
		if (hitBiontEffectObj != null) {
			GameObject effectBj = Data.self.objectPool.SetSpawn(hitBiontEffectObj,pos,Quaternion.identity,null,true);
		}
		if (destroyEffectObj != null) {
			GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,myTF.position,Quaternion.identity,null,true);
		}
		Pool.SetRecycleOrDestroy(gameObject);
	}
}
