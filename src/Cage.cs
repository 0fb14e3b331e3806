/*
 * Breakable cage that holds a Squirrel. Its HP scales with chapter level. It stays invincible
 * until its Up clip ends, and while off camera it takes only hits of 9999 or more. At zero HP it
 * plays Dead and drops the squirrel. When Dead ends and the player is not in a skill state, it
 * hides its parts after delayHide, unregisters itself and raises the chapter's smashed-cage count,
 * declaring the win when that count reaches the chapter target. The Squirrel calls SetPlayBom and
 * SetSaved back for landing and rescue feedback.
 */
using UnityEngine;

public class Cage : Biont
{
	public int baseBlood;
	public int bloodAdd;
	public ShowHpBar myShowHpBar;
	public Transform shootTargetPoint;
	private Vector3 capsuleColliderCenterV3;
	public float bodyWidth;
	private Animator animator; 
	private AnimatorStateInfo stateInfo;
	//松鼠
	private Squirrel squirrel;
	public float delayAnimator;
	//延迟隐藏
	public GameObject[] hides;
	public float delayHide;
	private bool isCount;
	public GameObject struggleEffect;//挣扎特效
	public AudioClip struggleAC;//挣扎声音
	public AudioClip bomAC;//砸落地面声音
	public GameObject saveEffect;//救出特效
	public AudioClip saveAC;//救出声音


	private void Awake()
	{
		myTF = this.transform;
		animator = GetComponentInChildren<Animator>();
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		// Computed once and reused every Update for bodyCenterV3; the x scale is applied to all
		// three axes.
		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
		myTFWidth = bodyWidth;
		// Cleared in Update when the Up clip completes.
		BeInvincible = true;
		if(struggleEffect)
			struggleEffect.SetActive(false);
		if(saveEffect)
			saveEffect.SetActive(false);
	}


	// OnEnable is called when the script is enabled (including just after it is instanciated)
	private void OnEnable()
	{
		// For example, baseBlood 100, bloodAdd 20 and chapter level 3 give 160 HP.
		maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
		curHp = maxHp;
		isDead = false;
		isCount = false;
		if(!Data.self.isDirectStart){
			myShowHpBar.OnInit(this, maxHp);
		}
		// Balanced by the decrement in DeadToDo.
		Data.self.curAttakEnemyNum++;
		// The Contains check keeps a re-enabled cage from being listed twice.
		if(!Data.self.curCages.Contains(this))Data.self.curCages.Add(this);

		// The coroutine runs on Data.self, and Up starts delayAnimator seconds after enable.
		Tool.SetCoroutine(Data.self, ()=>{animator.Play("Up",-1,0f);}, delayAnimator);

		squirrel = GetComponentInChildren<Squirrel>();
	}

	/// <summary>
	/// Runs from the delayed callback in Update and undoes the registration done in OnEnable.
	/// </summary>
	private void DeadToDo()
	{
		isDead = true;
		Data.self.curAttakEnemyNum--;
		if(Data.self.curCages.Contains(this))Data.self.curCages.Remove(this);
		if(!Data.self.isDirectStart){
			myShowHpBar.SetDispose();
		}
		
		parentCreate.RemoveBiontCreated(this);
	}

	
	// Update is called once per frame
	private void Update()
	{
		// Once set, Update stops entirely, so the smashed count and the hide callback happen only
		// once per death.
		if(isCount)
		{
			return;
		}

		if(myTF)
			bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
		if(!Data.self.isDirectStart){
			myShowHpBar.UpdateBloodBar();
		}
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// When Up finishes, the cage starts struggling, becomes hittable and loops to Normal.
		if(stateInfo.IsName("Up") && stateInfo.normalizedTime >= 1)
		{
			if(struggleEffect)
				struggleEffect.SetActive(true);
			if(struggleAC)
				SoundEffectMgr.self.SetPlaySpeakAC(struggleAC);
			BeInvincible = false;
			animator.Play("Normal", -1, 0f);
		}
		if(stateInfo.IsName("Dead")
		   && stateInfo.normalizedTime >= 1   
		   && Player.self.curStateType != Player.StateEnum.Skill
		   && Player.self.curStateType != Player.StateEnum.SkillPre
		   && Player.self.curStateType != Player.StateEnum.SkillEnd )//消失需要玩家站在地面,另外会和技能动画的信号冲突导致动画无法播放"Ground"
		{
			isCount = true;
			Tool.SetCoroutine(this, ()=>{foreach(GameObject x in hides)x.SetActive(false);DeadToDo();}, delayHide);

            // The win check uses equality: with a target of 3, the third smashed cage sets
            // isGameWin.
            ChapterMgr.self.CurSmashCageNum++;
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].smashCageNum == ChapterMgr.self.CurSmashCageNum)
            {
                Data.self.isGameWin = true;
                if (!Data.self.isDirectStart)
                {
                    GamePanel.self.showGameWin();
                }
                else
                    Debug.Log("胜利了");
            }

        }
	}
	public override void SetReceiveAttack (int attack, Vector3 force,bool isCrit, HurtType hurtType = HurtType.Red , float debuffTm = 0,bool isSetDeadLine = false)
	{
		// Dead cages and invincible cages ignore every hit.
		if(isDead || BeInvincible || (!this.GetBeInCamera() && attack < 9999))
		{
			return;
		}
		curHp -= attack;
		if(!Data.self.isDirectStart){
			myShowHpBar.ChangeBloodBar();
		}
		// isDead is set at once so later hits return early while Dead plays.
		if(curHp <= 0)
		{			isDead = true;
			if(struggleEffect)
				struggleEffect.SetActive(false);
			animator.Play("Dead", -1, 0f);
			//松鼠事件
			squirrel.SetDown();
		}
		
	}
	/// <summary>
	/// Called by Squirrel at 40% of its Rescued clip.
	/// </summary>
	public void SetSaved(){
		if(saveEffect)
			saveEffect.SetActive(true);
		if(saveAC)
			SoundEffectMgr.self.SetPlayEffectAC(saveAC);
	}
	public void SetPlayBom()
	{
		if(bomAC)
			SoundEffectMgr.self.SetPlayEffectAC(bomAC);
	}
}
