/*
 * A persistent singleton that holds chapter, combo and reward configuration, loads chapter scenes,
 * resets the shared Data state, and runs the per-frame combo decay and time-limit win check.
 * loadGameLevel starts goIntoLevel, which waits for loadChapterScene to load the scene, reset
 * state through SetInitData and spawn the player and follower at StartPoint before opening the
 * game panel. Update does nothing while GameStart is false, which SetInitData sets, and stops
 * while the game is over. SetEnemyComboNum is called per rescued enemy and works with
 * SetTemoComboEnemyTm to count combos inside a time window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChapterMgr : MonoBehaviour {
	public static ChapterMgr self;

	[Header("关卡参数配置表")]
	public ChapterContrl[] chaptersCtrl;
	[Header("连击参数配置表")]
	public ComboEnemyConfs ComboEnemyConfigues;
	[NonSerialized]
	public EnemyCreatType CurEnemyCreatType;


	[Header("关卡获得碎片列表")]
	public List<ChapterRewardDebris> chapterRewardDebris;
	[Header("关卡获得钻石配置表")]
	public List<ChapterRewardDiamond> chapterRewardDiamond;
	[CNName("关卡获得金币")]
	public int chapterRewardBaseCoins;
	[CNName("最小浮动值")]
	public int minRewardCoinsRange;
	[CNName("最大浮动值")]
	public int maxRewardCoinsRange;
	[CNName("每关增加量")]
	public int chapterCoinsAddNum;


	[NonSerialized]
	public int CurResucedEnemyWaveNum;
	[NonSerialized]
	public int CurResucedEnemyNum;
	[NonSerialized]
	public float CurLimitTm;
	[NonSerialized]
	public int CurSmashCageNum;
	[CNName("当前怪物连击数字")]
	public int CurEnemyComboNum=0;
	[NonSerialized]
	public bool GameStart=false;
	private float tempEnemyComboTm=0f;


	[CNName("试用角色生成")]
	public GameObject NewPlayerEffect;
	public bool isDirectStart;
	[KV.VisibilityWithBool("isDirectStart", true)]
	public int playerI;
	[KV.VisibilityWithBool("isDirectStart", true)]
	public int followCI;
	[KV.VisibilityWithBool("isDirectStart", true)]
	public int chapterI;

	void Awake(){
		self = this;
		// Keeping this object across scene loads lets the configuration and counters survive each
		// chapter load; self points to the most recently awoken instance.
		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start () {
		// With isDirectStart set, saved data is read, the player, follower and chapter indices
		// come from the inspector fields, and both characters spawn at StartPoint without going
		// through loadChapterScene.
		if (isDirectStart) {
			GameDataSave.ReadGameData ();
			Data.self.curPlayerI=this.playerI;
			Data.self.curFollowCI=this.followCI;
			Data.self.selectChapterI=this.chapterI;
			Data.self.beGameRunning=true;
			Data.self.endlessMode=false;
			WeatherMgr.Instance.Init ();
			SetInitData ();
			Instantiate(GamePlayers.self.players[Data.self.curPlayerI],GameObject.Find("StartPoint").transform.position,Quaternion.identity);
			Player.self.IsShiYong=false;
			Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject,GameObject.Find("StartPoint").transform.position,Quaternion.identity);

		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameStart) {
			return;
		}

		//当前角色死亡将不走下列代码
		if (Data.self.isGameOver) {
			return;
		}


		//设置怪物连击倒计时
		SetTemoComboEnemyTm();

		if (Data.self.endlessMode) {
			return;
		}
		// Only Limit_Time chapters have a per-frame check; every other chapter type passes through
		// the switch with nothing done.
		switch(chaptersCtrl[Data.self.selectChapterI].chapterType)
		{
		case ChapterTargetType.Limit_Time:
			//当前是限时模式，倒计时结束游戏胜利面板弹出
			if (CurLimitTm <= 0) {
				//当玩家当前不是技能释放时
				if(Player.self.curStateType != Player.StateEnum.Skill
				   &&Player.self.curStateType != Player.StateEnum.SkillPre
				   &&Player.self.curStateType != Player.StateEnum.SkillEnd)
				{
					// A win needs both the player and the follower present and alive; otherwise
					// the relive panel opens.
					if(Player.self && !Player.self.isDead && FollowC.self && !FollowC.self.isDead)
					{
						Data.self.isGameWin=true;
						GamePanel.self.showGameWin();
					}else{
						//角色获得游戏输面板
						PanelGameRelive.OpenPanel();
					}

				}
				
			} else {
				CurLimitTm -= Tool.deltaTime;
			}
			break;
		}
	}

	/// <summary>
	/// 进入关卡
	/// </summary>
	/// <param name="levelid">进入关卡ID</param>
	public void loadGameLevel(int levelid) {
		
		StartCoroutine (goIntoLevel (levelid));
		
	}

	IEnumerator goIntoLevel(int levelid){
		// levelid indexes chaptersCtrl, and that entry's chapterName is the scene name handed to
		// the loader.
		string levelname = chaptersCtrl [levelid].chapterName;
		// Waiting on the nested coroutine makes the game panel open only after the scene is loaded
		// and both characters exist.
		yield return StartCoroutine (loadChapterScene (levelname));

		GamePanel.OpenPanel();

	}


	// 场景切换进度
	IEnumerator loadChapterScene(string levelstr) {
		

		UiMgr.self.panelLoading.openPanel ();
		Data.self.endlessMode=false;
		WeatherMgr.Instance.Init ();
		// Collecting garbage here frees leftovers of the previous scene before the new one loads.
		System.GC.Collect ();

		Coroutine LoadCoroutine = StartCoroutine (UiMgr.self.panelLoading.LoadScene (levelstr));
		// Waiting for the load means StartPoint and the new scene's objects exist before state is
		// reset and characters are spawned.
		yield return LoadCoroutine;

		SetInitData ();

		// In chapter 0, when the chosen player is not the last slot, the last slot's player is
		// pre-spawned inactive as tryGameObj if it is not owned, or owned with beTry 0; an
		// existing tryGameObj is reused.
		if (Data.self.selectChapterI == 0&& Data.self.curPlayerI!=Data.MaxPlayer-1) {
			if(GameDataSave.BeHas(RoleType.T_Tank,Data.MaxPlayer-1) && Data.self._savePlayers[Data.MaxPlayer-1].beTry==0 ||
			   !GameDataSave.BeHas(RoleType.T_Tank,Data.MaxPlayer-1)){
				if(GamePlayers.self.tryGameObj==null){
					GamePlayers.self.tryGameObj=Instantiate(GamePlayers.self.players[Data.MaxPlayer-1],Vector3.zero,Quaternion.identity)as GameObject;
					GamePlayers.self.tryGameObj.SetActive(false);
				}
			}
				
		}
		// The loaded scene must contain an object named StartPoint, as Find returns null otherwise
		// and the position read throws.
		Instantiate(GamePlayers.self.players[Data.self.curPlayerI],GameObject.Find("StartPoint").transform.position,Quaternion.identity);
		Player.self.IsShiYong=false;
		Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject,GameObject.Find("StartPoint").transform.position,Quaternion.identity);

	}

	/// <summary>
	/// Reads Data.self.selectChapterI, so the selected chapter must be set before this runs.
	/// </summary>
	public void SetInitData(){
		Data.self.ClearFlagMonsterDir (); 
		Data.self.isGameOver=false;
		Data.self.isGameWin=false;
		Data.self.isAttackMode=false;
		Data.self.curGroundEnemyBionts.Clear ();
		Data.self.curSkyEnemyBionts.Clear ();
		Data.self.curCages.Clear ();
		Data.self.curDestroyObj.Clear ();
		Data.self.attracts.Clear ();
		Data.self.curAttakEnemyNum = 0f;
		Data.self.curAttackBossNum=0f;
		Data.self.IsPlayerInSkill=false;
		Data.self.isPlayerTrunX=false;
		if(Data.self.objectPool.move!=null)
		{
			Data.self.objectPool.move.SetMove (null);
		}

		CurResucedEnemyWaveNum=0;
		CurResucedEnemyNum=0;
		CurSmashCageNum=0;
		CurEnemyComboNum=0;

		// Leaves Update idle until GameStart is set true again.
		GameStart=false;

		if(chaptersCtrl[Data.self.selectChapterI].chapterType==ChapterTargetType.Limit_Time)
		{
			// Only Limit_Time chapters reload the countdown; for other types CurLimitTm keeps its
			// previous value.
			CurLimitTm=chaptersCtrl[Data.self.selectChapterI].limitTime;
		}
		
	}
	
	/// <summary>
	/// Called once per rescued enemy: counts the rescue, may open a teaching panel, then advances
	/// the combo and shows its hit animation.
	/// </summary>
	public void SetEnemyComboNum(){


		CurResucedEnemyNum++;
		// This checks the Data flag, not this class's isDirectStart; when it is set, teaching and
		// combo logic are skipped, so the combo never grows.
		if (Data.self.isDirectStart) {
			return;
		}

		// Teaching triggers only on exactly the fourth rescue: in chapter 0, or in chapter 1 when
		// the player index is 4.
		if (Data.self.selectChapterI == 0 && CurResucedEnemyNum == 4&&!Data.self.endlessMode&& !Data.self.isGameOver)
		{
			//救出四个小动物后触发引导
			PanelTeach.OpenPanel(TeachEnum.Teach_SaveAnimal1, null,Data.self.selectChapterI);

		}else if(Data.self.selectChapterI==1&&CurResucedEnemyNum==4&&!Data.self.endlessMode&&Data.self.curPlayerI==4&& !Data.self.isGameOver)
		{
			PanelTeach.OpenPanel(TeachEnum.龙神机甲变身,GamePanel.self.playerSkillBtn[3].transform,Data.self.selectChapterI);
		}

		// The combo continues while the window is still open, or starts fresh when the count is
		// zero; otherwise the rescue adds nothing.
		if (tempEnemyComboTm > 0 ||CurEnemyComboNum==0 ) {
			CurEnemyComboNum ++;
			// Every counted rescue restarts the window at ComboEnemyIntervalTm.
			tempEnemyComboTm=ComboEnemyConfigues.ComboEnemyIntervalTm;

			// Past the last entry's ComboNum, an animation plays every MaxComboIntervalAdd hits,
			// alternating the last two entries; e.g. last ComboNum 20 and step 5: combo 25 gives
			// AddNum 1 (second-last entry), 30 gives AddNum 2 (last entry), 27 shows nothing. This
			// branch needs a nonzero step and at least two entries.
			if(CurEnemyComboNum>ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-1].ComboNum)
			{
				//当连击度超出最后一个位置时再触发额外的几个连击位置
				if((CurEnemyComboNum-ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-1].ComboNum)%ComboEnemyConfigues.MaxComboIntervalAdd==0)
				{
					int AddNum=(CurEnemyComboNum-ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-1].ComboNum)/ComboEnemyConfigues.MaxComboIntervalAdd;

					if(AddNum%2==0)
					{
						GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-1].hitAniType
						                          ,ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-1].audioclip_Combo);
					}else{
						GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-2].hitAniType
						                          ,ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-2].audioclip_Combo);
					}
				}
			}else{
				// Within range, an animation plays only when the count equals a configured
				// ComboNum exactly; the first match wins.
				for(int i=0;i<ComboEnemyConfigues.ComboEnemyConf.Length;i++)
				{
					if(CurEnemyComboNum==ComboEnemyConfigues.ComboEnemyConf[i].ComboNum)
					{
						GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[i].hitAniType
						                          ,ComboEnemyConfigues.ComboEnemyConf[i].audioclip_Combo);
						break;
					}
				}
			}

		}

	}

	/// <summary>
	///设置当前连击怪物时间 
	/// </summary>
	private void SetTemoComboEnemyTm()
	{
		// Once the window runs out, the count drops to zero, so the next rescue starts a new combo
		// at 1.
		if(tempEnemyComboTm>0)
		{
			tempEnemyComboTm-=Tool.deltaTime;
		}else{
			tempEnemyComboTm=0;
			CurEnemyComboNum=0;
		}
	}

	/// <summary>
	/// Coins grow with the chapter index; e.g. base 100, min 10, max 20, add 5, chapterI 3:
	/// addCount 5*2*3/2=15, min 10*3+15=45, max 20*4+15+10=105, so the result is 145 to 204, since
	/// int Random.Range excludes the upper bound.
	/// </summary>
	public int getChapterRewardCoins(int chapterI)
	{
		int addCount = chapterCoinsAddNum * (chapterI-1)* chapterI / 2;
			addCount= chapterI == 0 ? 0 : addCount;
		int min=((chapterI==0)?minRewardCoinsRange:minRewardCoinsRange*chapterI)+addCount;
		int max=((chapterI==0)?maxRewardCoinsRange:maxRewardCoinsRange*(chapterI+1))+addCount+minRewardCoinsRange;

		int minCoins=chapterRewardBaseCoins+min;
		int maxCoins=chapterRewardBaseCoins+max;

		return UnityEngine.Random.Range(minCoins,maxCoins);
	}

	public int getChapterRewardDiamond(int chapterI)
	{
		// Entries use 1-based chapter numbers, hence chapterI+1; each matching entry is tried in
		// order until one pays, and 0 is returned if none does.
		for (int i=0;i<chapterRewardDiamond.Count;i++)
		{
			if(chapterI+1==chapterRewardDiamond[i].chapterI)
			{
				// When chapterI equals GetPassChapterI()+2 the reward is guaranteed; otherwise the
				// roll is 1 to 99 and pays when below percent, e.g. percent 30 pays on 29 of 99
				// values.
				if(chapterI==GameDataSave.GetPassChapterI()+2)
				{
					return chapterRewardDiamond[i].rewardNum;
				}else{
					int r=UnityEngine.Random.Range(1,100);
					if(r<chapterRewardDiamond[i].percent)
					{
						return chapterRewardDiamond[i].rewardNum;
					}
				}
			}
		}
		return 0;
	}

	public GameItemData getChapterRewardDebris(int chapterI)
	{
		// With no matching entry, itemNum stays 0 and itemEnum keeps its default value.
		GameItemData rewardDebris=new GameItemData();
		rewardDebris.itemNum=0;
		for (int i=0;i<chapterRewardDebris.Count;i++)
		{
			if(chapterI+1==chapterRewardDebris[i].chapterI)
			{
				rewardDebris.itemEnum=chapterRewardDebris[i].debrisType;
				// The int range excludes maxDebris, so min 1 and max 3 yield 1 or 2.
				rewardDebris.itemNum=UnityEngine.Random.Range(chapterRewardDebris[i].minDebris,chapterRewardDebris[i].maxDebris);
				return rewardDebris;
			}
		}
		return rewardDebris;
	}

	public void SwitchPlayer()
	{
		// Buttons are disabled before the trial-character effect spawns 30 units above the player.
		Data.self.beBtnDisable = true;
		Data.self.objectPool.SetSpawn(this.NewPlayerEffect, Player.self.myTF.position+new Vector3(0,30,0), Quaternion.identity, null, true);
	}

	public void ShowDialogue(RoleType type,Vector3 pos)
	{
		// Dialogue is skipped in direct-start mode, using the Data flag.
		if (!Data.self.isDirectStart) {
			WDebug.WLog ("展示熊大熊二出场对话");
			GameObject Dialogue=Data.self.uiPool.SetSpawn (Data.self.PlayerDialogue, pos, Quaternion.identity, null, true);
			Dialogue.GetComponent<Conversation>().conversation(type,pos);
		}
	}

	//第八个章节有飞行模式，那么在玩家出场时自动开始飞行模式
	public void ShowFlyShootModel()
	{
		// GameObject.Find returns null when the object is absent, so a scene without FlyShootModel
		// reaches the error branch below.
		GameObject modelObj=GameObject.Find("FlyShootModel");
		// The null check keeps GetComponent off a missing object, so both a missing object and a
		// missing component reach the error log.
		FlyShootModel model=modelObj!=null?modelObj.GetComponent<FlyShootModel>():null;
		if(model)
		{
			model.gameObject.SetActive(true);
			model.SetFlyModel(FlyModelState.Fly_Start);
		}else{
			Debug.LogError("当前场景中么有飞行模式，请检查");
		}
		
	}

	public bool GetChapterIsNight(int chapterI)
	{
		// chapterI must be a valid index into chaptersCtrl.
		return chaptersCtrl [chapterI].isChapterIsNight;
	}

	public bool GetChapterHaveRealLight(int chapterI)
	{
		return chaptersCtrl [chapterI].isChapterHaveRealLight;
	}

	/// <summary>
	/// Per-chapter settings; in this class only chapterName, chapterType, limitTime and the two
	/// light flags are read.
	/// </summary>
	[Serializable]
	public class ChapterContrl
	{		
		[CNName("关卡名称(场景名)")]
		public string chapterName;
		[CNName("关卡等级(加成怪物属性)")]
		public int chapterLv;
		[CNName("关卡任务类型")]
		public ChapterTargetType chapterType;
		[KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Tushaweishou })]
		public int resuceAnimalModeNums;
		[KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Jiujun })]
		public int resuceAnimalNum;
		[KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Limit_Time })]
		public float limitTime;
		[KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Boss })]
		public ChapterBossEnum bossEnum;
		[KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Smash_Cage })]
		public int smashCageNum;
		[KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.JianGe })]
		public int targetDis;
		[Header("Boss血量(简化在UI上的血条)")]
		public BossHPConf[] BossHpConfigues;
		[Serializable]
		public class BossHPConf
		{
			[CNName("Boss形态")]
			public BossType bossType;
			[CNName("血条基值(当前血量/基值)")]
			public int BossHpOfOne;
		}
		[Header("关卡星级结算条件(时间)")]
		public LevelStarsCondition[] levelStarsCondition;



		//是夜景的话则晚上开灯，白色天空盒，屏蔽天气的风沙环境
		[CNName("当前关卡是否是夜景")]
		public bool isChapterIsNight;
		[CNName("当前关卡是否有实时光")]
		public bool isChapterHaveRealLight;


	}

	//关卡等级配置
	[Serializable]
	public class LevelStarsCondition
	{
		//每一等级的关卡对应不同的击败敌人数量
		public int conditionNum;
	}

	/// <summary>
	/// The combo code treats the last ComboEnemyConf entry as the highest threshold and the
	/// second-last as its alternate.
	/// </summary>
	[Serializable]
	public class ComboEnemyConfs{
		public ComboEnemyConfigue[] ComboEnemyConf;
		[Serializable]
		public class ComboEnemyConfigue
		{
			public HitAniType hitAniType;
			public int ComboNum;
			public AudioClip audioclip_Combo;
		}
		/// <summary>
		/// Seconds a combo stays open after each counted rescue.
		/// </summary>
		public float ComboEnemyIntervalTm;
		/// <summary>
		/// Hit step between extra animations past the last threshold; it is used as a divisor and
		/// modulus.
		/// </summary>
		public int MaxComboIntervalAdd;
	}

	/// <summary>
	/// chapterI is 1-based; minDebris is inclusive and maxDebris exclusive.
	/// </summary>
	[Serializable]
	public class ChapterRewardDebris
	{
		[CNName("获得关卡")]
		public int chapterI;
		[CNName("获得类型")]
		public ItemEnum debrisType;
		[CNName("最小获得数")]
		public int minDebris;
		[CNName("最大获得数")]
		public int maxDebris;
	}

	/// <summary>
	/// chapterI is 1-based; percent is compared against a roll of 1 to 99.
	/// </summary>
	[Serializable]
	public class ChapterRewardDiamond
	{
		[CNName("获得章节")]
		public int chapterI;
		[CNName("获得数量")]
		public int rewardNum;
		[CNName("获得几率")]
		public int percent;
	}
	
}
