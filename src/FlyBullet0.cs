/*
 * Moves a pooled bullet forward each LateUpdate with acceleration and resolves hits by selfType.
 * Player bullets follow Player.self.AutoAttackEnemy. Support-plane bullets check z and y distance
 * to the HitTargetBiont already set. Other bullets raycast ahead against curLayMask. A bullet goes
 * back to the pool when its auto-destroy time passes, it leaves the camera view, or the game stops
 * running.
 */
using UnityEngine;

public class FlyBullet0:FlyBullet {
	
	protected override void LateUpdate(){
	
	  if ((isAutoDestroy && curAutoDestroyDelayTime <= Tool.time) || !IsInScreen() || !Data.self.beGameRunning){
			Pool.SetRecycleOrDestroy(gameObject);
		}
		if (selfType == SelfType.Player) {
			HitTargetBiont = Player.self.AutoAttackEnemy;
			if (HitTargetBiont != null) {
				// IsGetTaget is true when the target is within two frames of travel along z.
				if(IsGetTaget() || IsFront()){
					if(!HitTargetBiont.isDead && !HitTargetBiont.BeInvincible && HitTargetBiont.GetBeInCamera(0)){
						Player.self.SetAddAnger();
						HitTargetBiont.SetReceiveAttack(curAttack,Vector3.zero,isCirticl);
						Vector3 tempPos = HitTargetBiont.GetShootTarPos();
						if(destroyEffectObj){
							GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,tempPos,Quaternion.identity,null);
						}
						gameObject.SetActive(false);
						Pool.SetRecycleOrDestroy(gameObject);
						return;
					}else if (Player.self.AutoAttackEnemy.BeInvincible) {
						if(Player.self.AutoAttackEnemy.GetComponent<Monster3>() != null || Player.self.AutoAttackEnemy.GetComponent<BossFly>() != null){
							Player.self.SetAddAnger();
							if(destroyEffectObj){
								GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,Player.self.AutoAttackEnemy.GetShootTarPos(),Quaternion.identity,null);
							}
							gameObject.SetActive(false);
							Pool.SetRecycleOrDestroy(gameObject);
						}
					}else if(!Player.self.AutoAttackEnemy.BeInvincible){
						// A dead target that needs levitating and passes GetBeInCameraY(20)
						// consumes the bullet and is pushed upward by levitateFouce.
						if(HitTargetBiont.isDead && HitTargetBiont.isNeedLevitate && HitTargetBiont.GetBeInCameraY(20)){
							Vector3 tempPos = HitTargetBiont.GetShootTarPos();
							if(destroyEffectObj){
								GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,tempPos,Quaternion.identity,null);
							}
							gameObject.SetActive(false);
							Pool.SetRecycleOrDestroy(gameObject);
							HitTargetBiont.myTF.GetComponent<Rigidbody>().AddForce(new Vector3(0,Player.self.levitateFouce,0));
						}
					}
				}
			}
			
		}else if (selfType == SelfType.SupportPlane) {
				
			if(HitTargetBiont != null){
				// The bullet's z is offset by 3 before comparing. Example: bullet z 5, target z
				// 8.5, radius 0.6 gives |8 - 8.5| = 0.5, which passes.
				if(Mathf.Abs(myTF.position.z + 3 - HitTargetBiont.GetShootTarPos().z) <= HitTargetBiont.GetCapsuleCollider().radius){
					if(Mathf.Abs(myTF.position.y - HitTargetBiont.GetShootTarPos().y) <= HitTargetBiont.GetCapsuleCollider().radius && !HitTargetBiont.isDead && !HitTargetBiont.BeInvincible){
						HitTargetBiont.SetReceiveAttack(curAttack,Vector3.zero,isCirticl);
						Vector3 tempPos = HitTargetBiont.GetShootTarPos();
						if(destroyEffectObj){
							GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,tempPos,Quaternion.identity,null);
						}
						gameObject.SetActive(false);
						Pool.SetRecycleOrDestroy(gameObject);
						return;
					}
				}
			}
		}else if (Physics.Raycast (myTF.position,myTF.forward,out Hit,(curMoveSpeed * 2) * Tool.deltaTime,curLayMask)) {
			HitBiont = Hit.transform.gameObject.GetComponent<Biont>();
			if(HitBiont != null){
				HitBiont.SetReceiveAttack(curAttack,Vector3.zero,isCirticl);
			}
			if(destroyEffectObj){
				GameObject effectBj = Data.self.objectPool.SetSpawn(destroyEffectObj,myTF.position,Quaternion.identity,null);
			}
			Pool.SetRecycleOrDestroy(gameObject);
			return;
		}
		
		if (selfType == SelfType.Player) {
			// The bullet steers toward the target only when it is a side Biont.
			if (Player.self.AutoAttackEnemy && Player.self.AutoAttackEnemy.isSideBiont) {
				SetDir(Player.self.AutoAttackEnemy.GetShootTarPos());
			}
		}
		transform.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
		// Speed grows linearly. Example: speed 10 with acceleration 5 reaches about 15 after one
		// second.
		curMoveSpeed += Tool.deltaTime * acceleration;
	}
	bool IsInScreen(){
		// isPlayerTrunX chooses whether the view check uses x or z.
		if (!Data.self.isPlayerTrunX) {
			return CameraMgr.self.IsInCameraViewZ(myTF.position.z);
		}
		return CameraMgr.self.IsInCameraViweX(myTF.position.x);
	}
	
	bool IsGetTaget(){
		if (Player.self.AutoAttackEnemy == null) {
			return false;
		}
		float a = Mathf.Abs(myTF.position.z - Player.self.AutoAttackEnemy.GetShootTarPos().z);
		float b = curMoveSpeed * Tool.deltaTime * 2f;
		return a < b;
	}
}
