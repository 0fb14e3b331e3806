/*
 * Boss enemy that, on enable, counts itself as an active boss, turns on its camera, finds the
 * per-bar HP for its bossType in the selected chapter, and takes away player movement and skill
 * buttons until EnterBOSS_allalin hands them back. SetReceiveAttack ignores hits while the boss is
 * dead, invincible or given zero damage, shows floating numbers, refreshes the boss HP bar and
 * calls setDead once HP reaches zero. StartDead is a coroutine that plays each death effect in
 * turn, then removes the boss from the shared counters and disables it. A short timer checked in
 * SubUpdate limits how often the walk sound plays.
 */
using UnityEngine;
using System.Collections;

public class BOSS_allalin : Enemy
{
    /// <summary>
    /// Matched against each BossHpConfigues entry of the selected chapter to choose
    /// CurChapterBossHpOfOne.
    /// </summary>
    public BossType bossType;//Boss类型
    public Transform bossCamera;
    //当前关卡boss的每条血量数值
    private int CurChapterBossHpOfOne;
    [System.NonSerialized]
    public Vector3 stayPos;//下降前的站立位置
    [System.NonSerialized]
    public Vector3 downTargetPos;//下降时，目标地点
    /// <summary>
    /// Switched on by DownBoss_allalin when the dive lands.
    /// </summary>
    public GameObject attack3;//下降时伤害物
    [System.NonSerialized]
    public bool isInSky;//是否在空中

    /// <summary>
    /// Half-ranges of the random y and z offset around bodyCenterV3 where damage numbers spawn.
    /// </summary>
    public float HurtNumY = 2f;
    public float HurtNumZ = 2f;

    public AudioClip WalkAudioClip;//行走的音效
    private bool isPlaying;//是否正在播放行走的音效
    /// <summary>
    /// Counts down from 0.8 seconds while the walk clip is treated as playing.
    /// </summary>
    private float moveAudioLength;//每一次行走音效的播放时间

	protected override void SubOnEnable()
	{
		// StartDead decrements this after the death effects finish.
		Data.self.curAttackBossNum++;
		if(bossCamera)bossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;

        //获取当前关卡boss对应数值
        for(int i = 0;i<ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length;i++)
        {
            if(ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Integer division gives the number of bars; for example, curHp 9850 with 100 per bar
        // gives 98, which logs the warning.
        if(curHp/CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }

        isInSky = false;
        // Stays invincible and takes player control away during the intro; EnterBOSS_allalin gives
        // both back when the walk ends.
        BeInvincible = true;

		//失去玩家控制权
		WDebug.WLog("玩家失控_BOSSLPZ");
		Player.self.IsDisControl = true;
		if(FollowC.self)
			FollowC.self.IsStandBy = true;
		//失去玩家技能控制权
		Data.self.beBtnDisable = true;

        // When isDirectStart is set, no UI is touched; the HP bar update in SetReceiveAttack skips
        // in the same way.
        if(!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp,CurChapterBossHpOfOne , maxHp, ChapterBossEnum.Boss_胖胖大王);
        }
	}

	/// <summary>
	/// Restarts the Enter clip from time 0 and sets curStateType to Enter, so EnterBOSS_allalin's
	/// update passes its state check.
	/// </summary>
	public override void SetComeState ()
	{
		myAnimator.Play("Enter",-1,0f);
		curStateType = Enemy.StateEnum.Enter;
	}

	public override void SetReceiveAttack (int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm =0f,bool isSetDeadLine = false)
	{
		// Returns with no effect during any invincible phase: the intro, Roar, Laugh, and the time
		// until LandUp ends.
		if(curHp <= 0 || attack <= 0 || BeInvincible)
			return;
		
		curHp -= attack;
		// Hits of 9999 or more still lower HP but spawn no floating number.
		if(attack < 9999)
		{
            // With HurtNumY at 2, the number appears up to 2 units above or below the body center.
            Vector3 effectPos = new Vector3(bodyCenterV3.x , bodyCenterV3.y + Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + Random.Range(-HurtNumZ, HurtNumZ));
			if(!Data.self.isDirectStart)
			{
				if(isCrit)Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj,  effectPos, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
				else Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj,effectPos, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
			}
		}

        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp,CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_胖胖大王);
        }
		
		if(curHp <= 0)
        {
            setDead();
        }
	}
	protected override void setDead()
	{
		// The isDead guard makes the switch to Dead happen only once, even if more hits arrive at
		// zero HP.
		if(isDead)
			return;
		
		isDead = true;
		SetState(Enemy.StateEnum.Dead);
	}
    protected override System.Collections.IEnumerator StartDead()
	{
		// Each entry spawns its effect at its own point, or at the body center if it has none,
		// with optional sound and shake, then waits EffectCD; the total delay is the sum of all
		// EffectCD values.
		for(int i = 0; i < _Dead.Length;i++)
		{
			Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity, null, true);
			if(_Dead[i].effectAC != null)
			{
				SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
			}
			if(_Dead[i].isShakeCamera)
			{
				CameraMgr.self.shakeScreen(ShakeType.shakeType1);
			}
			yield return new WaitForSeconds(_Dead[i].EffectCD);
		}
		
		// These are undone only after every death effect has played.
		Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this); //移除对应的怪物个数

        Data.self.setAllEnemyDead();
        
        gameObject.SetActive(false);
	}
    protected override void SubUpdate()
	{
		checkMoveAudio();
	}

    public void playMoveAudio()
    {
        // EnterBOSS_allalin calls this each frame while walking; isPlaying stops the clip from
        // restarting every frame.
        if (isPlaying) return;

        SoundEffectMgr.self.SetPlaySpeakAC(WalkAudioClip);
        isPlaying = true;
        moveAudioLength = 0.8f;
    }

    void checkMoveAudio()
    {
        if(isPlaying)
        {
            // When the timer runs out, the next call to playMoveAudio may start the clip again, so
            // it repeats about every 0.8 seconds.
            if (moveAudioLength <= 0)
            {
                isPlaying = false;
                moveAudioLength = 0;
            }
            else
                moveAudioLength -= Tool.deltaTime;
        }
    }

    /// <summary>
    /// Returns false for any tornado passed in.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }
}
