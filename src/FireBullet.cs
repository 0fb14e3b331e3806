/*
 * Deals area damage in front of the player while the owning Biont plays its Attack state. Every
 * FireCd seconds it rolls damage from Player.self.curAttack, scaled by the current player's min
 * and max damage percent. It hits enemies within AttackDistance of the player's body centre that
 * are in front and not invincible, adds anger, and lifts dead ones that need it. It also repeats
 * AttackAudio and turns itself off when the Attack state ends.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour {
	public float AttackDistance;
	private bool isReceiveFireAttack = false;
	private float CurReceiveFireAttackTm;
	public HurtType CurHurtType;
	public float debuffTm = 0;
	[CNName("攻击间隔")]
	public float FireCd;
	public AudioClip AttackAudio;
	private float tempAudioLength;
	[System.NonSerialized]
	public int curAttack;

	Biont MyBiont;
	void Awake () {
		MyBiont = GetComponentInParent<Biont>();
	}
	void OnEnable () {
		isReceiveFireAttack = false;
		CurReceiveFireAttackTm = 0;
		tempAudioLength = 0;
	}

	void Update () {	
		if(!isReceiveFireAttack)
		{
			CurReceiveFireAttackTm = FireCd;
			isReceiveFireAttack = true;
			float count = Player.self.curAttack;
				// Example: curAttack 100 with percents 0.8 and 1.2 rolls 80 to 120, truncated to
				// an int. Any roll above 100 is passed on as critical.
				curAttack = (int)Random.Range(count * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent,count * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
		
			Collider[] hitArry = Physics.OverlapSphere(Player.self.bodyCenterV3,AttackDistance,Data.self.enemyLayerMask);
			for (int j = 0; j < hitArry.Length; j++) {
				Biont bio = hitArry[j].GetComponent<Biont>();
				if(bio != null)
					WDebug.WLog("搜索到怪物名称:" + bio.name,"怪物是否死亡：" + bio.isDead);
				if(bio != null && IsFront(bio.getbodyCenterV3()) && !bio.BeInvincible){
					WDebug.WLog("设置怪物受伤");
					bio.SetReceiveAttack(curAttack,Vector3.zero,curAttack > Player.self.curAttack,CurHurtType,debuffTm);
					Player.self.SetAddAnger();
					if(bio.isDead && bio.isNeedLevitate && bio.GetBeInCameraY(20)){
						WDebug.WLog("设置怪物死亡浮空");
						bio.myTF.GetComponent<Rigidbody>().AddForce(new Vector3(0,Player.self.levitateFouce,0));
					}
				}
			}
		}
		// The cooldown starts on the same frame as the hit. When it reaches zero, the next frame
		// fires again.
		if (isReceiveFireAttack) {
			if (CurReceiveFireAttackTm > 0) {
				CurReceiveFireAttackTm -= Tool.deltaTime;
			}else {
				isReceiveFireAttack = false;
			}
		}
		if (AttackAudio != null) {
			PlayAudio();
		}
		// The object turns itself off once the owner's animator leaves the Attack state.
		if (!MyBiont.curAnimatorStateInfo.IsName("Attack")) {
			gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Front is judged on z only, toward the side the player faces; an equal z counts as in front.
	/// </summary>
	bool IsFront(Vector3 v3){
		if (Player.self.isLookRight) {
			return v3.z >= Player.self.bodyCenterV3.z;
		}
		return v3.z <= Player.self.bodyCenterV3.z;
		
	}
	void PlayAudio(){
		// Plays the clip, then waits for its length before playing it again.
		if (tempAudioLength <= 0) {
			tempAudioLength = AttackAudio.length;
			SoundEffectMgr.self.SetPlaySpeakAC(AttackAudio);
		} else {
			tempAudioLength -= Tool.deltaTime;
		}
	}
	void OnDisable(){
		SoundEffectMgr.self.SetStopSpeakAC();
	}
}
