/*
 * Shows a popup in endless mode that either offers a role for purchase or restores both the player
 * and its follower to full HP. OpenPanel looks up the panel through UiMgr, and openPanel picks the
 * mode from CheckBuyRole and CheckRepairRole. The result goes into fields that ShowDetials,
 * ShowBtn and the click handlers read later. While enabled, the panel pauses time and registers
 * exitPanel in UiMgr.PanelAction. Clicks are blocked during the intro and repair animations, and
 * Update closes the panel when the repair animation ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using PrinoZo;

public class PanelSupply : MonoBehaviour {
	
	public  const string panelName = "PanelEndLessSupply";
	public static PanelSupply self;
	public static bool BeHasRepairFree;
	public 		bool BeChangeBuyRole;
	public Image ShowSupplyItem;
	public GameObject ShowRepairWord;
	public GameObject ShowBuyWord;

	public Transform []roleLightAni;
	public Transform []RewardTipWords;
	public Text     []RepairTX;
	public Text     []BuyTX;
	public Animator BgAni;
	public Transform BtnRepairTF;
	public Transform BtnBuyTF;
	public Transform TipWords;
	public Animator repairRoleAni;
	public ShowCostBtn btnBuyCost;
	
	public Button 	btnRepair;
	public Button 	btnBuy;
	public Button 	btnGet;
	public Button 	btnBack;
	public Sprite[] SupplyItemIMGs;

	/// <summary>
	/// A role entry is offered on wave waveBaseNum and on wave waveBaseNum + waveFlag * 4, but only
	/// while the item count for itemEnum is zero.
	/// </summary>
	[System.Serializable]
	public class SupplyRole
	{
		public ItemEnum itemEnum;
		public int		        waveBaseNum;
		public int		        waveFlag;
	}
	public SupplyRole 	   [] supplyRoleList;
	
	bool 	beSupplyRepair=false; //是否 修复
	bool 	beRepairFree=false;
	bool 	initAni=false;
	/// <summary>
	/// Set while the repair animation plays; Update clears it and closes the panel when the clip
	/// ends.
	/// </summary>
	bool	beRepairRoleAni=false;
	int 	repairCostNum;

	/// <summary>
	/// CheckBuyRole fills these fields when it finds a role to offer.
	/// </summary>
	RoleType buyRoleType;
	int buyRoleI;
	LPayItem buyRolePayItem;

	public static bool bePanelActive()
	{//返回补给面板是否开启
		if(self==null||!self.gameObject.activeSelf)
			return false;
		return true;
	}
	public static void OpenPanel() //开启补给面板
	{
		if(self==null)
		{
			Transform findTF = UiMgr.self.GetPanel(panelName);
			if(findTF)
				self = findTF.GetComponent<PanelSupply>();
		}
		self.openPanel();
	}
	
	void Awake()
	{
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy   .gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnGet   .gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBack  .gameObject).onClick = OnButtonClick;
	}

	void OnEnable()
	{
		UiDepth.self.SetPanelDepthOrder (this.gameObject);
		TimeScale.SetPause (true);
		// OnDisable removes the last entry of this list, which is this panel's entry only if
		// nothing was appended after it.
		UiMgr.self.PanelAction.Add (()=>{exitPanel();});

		repairRoleAni.gameObject.SetActive (false);
		beRepairRoleAni =false;
		GamePanel.self.SetJoySticMove (); //设置摇杆恒定移动

		// openPanel activates the object before ShowDetials hides both button groups, so ShowBtn
		// shows the right group only after the 0.8 s delay. By then the mode flags are set.
		StartCoroutine (ShowBtn());
	}

	void OnDisable()
	{
		UiDepth.self.RemovePanelDepthOrder ();
		TimeScale.SetPause (false);
		if (UiMgr.self.PanelAction.Count >= 1)
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count-1);

		beRepairFree     =false;
		beSupplyRepair   =false;
	}

	void Update()
	{
		if (initAni) 
		{
			// A normalized time of 1 means the first layer's state has played through once; until
			// then, initAni blocks clicks.
			if (BgAni.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f)
				initAni = false;
		} if (beRepairRoleAni && this.repairRoleAni.gameObject.activeSelf) 
		{
			// The HP was already restored in BtnRepair, so finishing the clip only plays the sound
			// and closes the panel.
			if (repairRoleAni.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f)
			{
				beRepairRoleAni=false;
				this.repairRoleAni.gameObject.SetActive (false);
				SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Repair);
				this.exitPanel();
			}
		}
	}
	IEnumerator ShowBtn()
	{
		yield return StartCoroutine(Data.self.GameDelayTime(0.8f));
		this.btnBack.gameObject.SetActive (true);
		if (beSupplyRepair) {
			BtnRepairTF.gameObject.SetActive (true);
			if(beRepairFree)
			{
				PanelTeach.self.SetFreeTeach (btnRepair.transform , Vector3.zero, true,TeachFingerDic.F_RightDown);
			}
		} else
			BtnBuyTF.gameObject.SetActive (true);
	}
		

	void openPanel()
	{
		// If a role is on offer, the purchase wins and beSupplyRepair is cleared below. If neither
		// a purchase nor a repair applies, the panel stays closed.
		this.beSupplyRepair=CheckRepairRole ();
		bool					    beBuyRole=CheckBuyRole ();
		
		if (!beSupplyRepair && !beBuyRole)
			return;

		if (beBuyRole)
			beSupplyRepair =false;
		
		//修复
		BeHasRepairFree=PlayerPrefs.GetInt("BeHasRepairFree",0)==1?true:false;
		// The free repair is granted only while the saved flag is unset. The flag is written when
		// the panel opens, whether or not the player then repairs.
		if(beSupplyRepair && !BeHasRepairFree)
		{
			BeHasRepairFree=true;
			beRepairFree   =true;
			PlayerPrefs.SetInt("BeHasRepairFree",BeHasRepairFree?1:0 );
		}
		
		if(beRepairFree)
		{
			PanelTeach.self.SetFreeTeach (btnRepair.transform , Vector3.zero, true,TeachFingerDic.F_RightDown);
		}
		
		this.gameObject.SetActive (true);
		this.ShowDetials ();
		initAni = true;
		
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_UpLV_Down);
	}

	void exitPanel()
	{
		this.gameObject.SetActive (false);
		PanelTeach.self.SetFreeTeach (null , Vector3.zero ,false,TeachFingerDic.F_RightDown);
	}

	//详情设置
	void ShowDetials()//显示详情
	{
		HideTransform ();
		int i = 0x0;

		if (beSupplyRepair)
		{
			float playerHp = (Player.self.curHp  *1.0f) / (int)(Data.self._savePlayers[Data.self.curPlayerI].MaxHp);
			float followcHp= (FollowC.self.curHp *1.0f) / (int)(Data.self._saveFollowC[Data.self.curFollowCI].MaxHp);
			
			// The image shows whichever role has the lower HP fraction; follower images start at
			// index 6, and a tie shows the follower. Example: player 0.3 and follower 0.6 average
			// 0.45, which is below 0.5, so the cost is 5000 rather than 3000.
			if(playerHp<followcHp){
				i =  Data.self.curPlayerI;
				ShowSupplyItem.sprite = SupplyItemIMGs[Data.self.curPlayerI];
			}else{
				i =  Data.self.curFollowCI+6;
				ShowSupplyItem.sprite = SupplyItemIMGs[6+ Data.self.curFollowCI];
			}
			//平均血量低于一半
			if((playerHp+followcHp)/2.0f<0.5f)
				repairCostNum=5000;
			else
				repairCostNum=3000;
		}else
		{
			i =  (buyRoleType==RoleType.T_Player?0:6)+buyRoleI;
			ShowSupplyItem.sprite = SupplyItemIMGs[i];
		}

		if (this.roleLightAni.Length >= 4) 
		{
			// The value of i picks one of four highlights: 4 uses the first, 5, 6 and 11 the
			// second, 1 the third, and any other value the fourth. For example, follower index 5
			// gives i = 11, which uses the second highlight.
			if (i == 0x4) {
				if (roleLightAni [0])
					roleLightAni [0].gameObject.SetActive (true);
			} else if (i == 0x5 || i == 0x6||i==0xB) {
				if (roleLightAni [1])
					roleLightAni [1].gameObject.SetActive (true);
			} else if (i == 0x1) {
				if (roleLightAni [2])
					roleLightAni [2].gameObject.SetActive (true);
			} else {
				if (roleLightAni [3])
					roleLightAni [3].gameObject.SetActive (true);
			}
		}
		
		// Only one reward tip is shown, and the wave ranges are checked in order, with tip 0 as
		// the fallback.
		if(EndLessModeMgr.Instance.waveNum<=10&&!GameDataSave.BeHas(RoleType.T_Plane,1))//飞行器1
		{
			this.RewardTipWords[1].gameObject.SetActive(true);
		} else if(EndLessModeMgr.Instance.waveNum<=20&&EndLessModeMgr.Instance.waveNum>10&&!GameDataSave.BeHas(RoleType.T_Tank,3))//坦克3 医疗援助
		{
			this.RewardTipWords[2].gameObject.SetActive(true);
		}else
		{
			this.RewardTipWords[0].gameObject.SetActive(true);
		}
		
		if (beSupplyRepair) 
		{
			ShowRepairWord.SetActive (true);

			if( beRepairFree )
			{
				RepairTX[0].text       ="装备破损，全部修复至满耐久？";
				this.RepairTX[0].gameObject.SetActive (true);
				this.RepairTX[1].gameObject.SetActive (true);
			}else
			{
				this.RepairTX[2].gameObject.SetActive (true);
				// The paid prompt uses slot 2, while the free prompt above uses slots 0 and 1.
				this.RepairTX[2].text  ="装备破损，是否花费"+repairCostNum+"金币，全部修复至满耐久？";
			}
		} else 
		{
			ShowBuyWord.SetActive (true);
			string itemName    = LItemManager.Instance.GetItem (ItemID.GetRoleItemID (buyRoleType , buyRoleI)).name;
			if(BuyTX [0])
			   BuyTX [0].text  = itemName+"，仅需"+ buyRolePayItem.priceInRMB+"元哦！";
			if(BuyTX [1])
			   BuyTX [1].text  = itemName+"，超强助战！";
		}
		if(!beSupplyRepair)
		   btnBuyCost.setShowBtn (PayTypeEnum.RMB , (int)(buyRolePayItem.priceInRMB));
	}

	void HideTransform()//隐藏transform
	{
		for (int i = 0x0; i < RewardTipWords.Length; i++)
			RewardTipWords [i].gameObject.SetActive (false);
		
		for (int i = 0; i < RepairTX.Length; i++)
			this.RepairTX [i].gameObject.SetActive (false);

		for (int i =0; i < roleLightAni.Length; i++) {
			if (roleLightAni [i])
				roleLightAni [i].gameObject.SetActive (false);
		}

		this.BtnRepairTF.gameObject.SetActive  (false);
		BtnBuyTF.gameObject.SetActive  (false);
		this.ShowBuyWord.SetActive (false);
		this.ShowRepairWord.SetActive (false);
	}

	void OnButtonClick(GameObject go)
	{
		// btnBuy and btnGet both lead to BtnBuy.
		if (initAni || beRepairRoleAni)
			return;

		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnRepair.gameObject )
			BtnRepair();
		else if(go == btnBuy.gameObject || go == btnGet.gameObject)
			BtnBuy();
		else if(go == btnBack.gameObject)
			exitPanel();
	}

	void BtnBuy()
	{
		// The callback swaps the role on the field only when BeChangeBuyRole is set, and it closes
		// the panel in either case.
		Data.self.unLockGameRoleBuy (buyRoleType , buyRoleI ,delegate{

			if(this.BeChangeBuyRole)
			{
				SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_BuyChange);
				Data.self.UpdateGamePlayRoleHp ();
				if(buyRoleType==RoleType.T_Player)
				{
					Vector3 forwardPos= Player.self.transform.position;
					Destroy (Player.self.gameObject);
					// For the last player index, an existing tryGameObj is reused instead of
					// spawning a new copy, and the field is then cleared.
					if(GamePlayers.self.tryGameObj && buyRoleI== Data.MaxPlayer-1)
					{
						GamePlayers.self.tryGameObj.SetActive (true);
						Player.self = GamePlayers.self.tryGameObj.GetComponent<Player_CarAndRobot>().playerCar;
						GamePlayers.self.tryGameObj = null;
						Player.self.myTF.position   = forwardPos;
					}
					else
						Instantiate(GamePlayers.self.players[buyRoleI] , forwardPos , Quaternion.identity);

					// Unity destroys the old object only at the end of the frame, so these lines
					// rely on Player.self already pointing at the new instance.
					Player.self.SetChangeRoleInGameRun ();
					Data.self.curPlayerI     = buyRoleI;
					CameraMgr.self.SetFollowTarget (Player.self.transform);
					FollowC.self.SetPlayerTarget   (Player.self);
					GamePanel.self.GetSkillCD();


					if(Data.self.ChangeRoleAni)
						Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni , Player.self.myTF.position , Quaternion.identity , Player.self.myTF , true);

				}else{
					
					Vector3 forwardPos= FollowC.self.myTF.position;
					Destroy (FollowC.self.gameObject);
					Instantiate(GamePlayers.self.followCs[buyRoleI] , forwardPos , Quaternion.identity);
					FollowC.self.myTF.position   = forwardPos;
					Data.self.curFollowCI     = buyRoleI;
					GamePanel.self.GetSkillCD();
					
					if(Data.self.ChangeRoleAni)
						Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni , FollowC.self.myTF.position , Quaternion.identity , FollowC.self.myTF , true);
				}
			}
			this.exitPanel ();
		} , null);
	}

	public void BtnRepair()
	{
		// Repair proceeds if it is free or if UseItem succeeds in spending repairCostNum of item
		// 2; otherwise a purchase panel opens.
		if(beRepairFree||LItemManager.Instance.UseItem(2 , repairCostNum , LogData.Get((LPayReason)1 , 41 , 1 , -1))) //不是支付购买,而是金币购买
		{  
			PanelTeach.self.SetFreeTeach(null , Vector3.zero ,false,TeachFingerDic.F_RightUp);
			Player.self.curHp     = (int)(Data.self._savePlayers [Data.self.curPlayerI].MaxHp);
			FollowC.self.curHp    = (int)(Data.self._saveFollowC [Data.self.curFollowCI].MaxHp);
			Data.self.UpdateGamePlayRoleHp();
			Data.self.SetSaveData();
			Player.self.SetHpInit();
			FollowC.self.SetHpInit();

			// This flag blocks further clicks until Update sees the animation finish.
			beRepairRoleAni= true;
			this.repairRoleAni.gameObject.SetActive (true);
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_UpLV_Ani);
			if(Data.self.RepairAni)
				Data.self.objectPool.SetSpawn(Data.self.RepairAni , Player.self.myTF.position , Quaternion.identity , Player.self.myTF , true);
			if(Data.self.RepairAni)
				Data.self.objectPool.SetSpawn(Data.self.RepairAni , FollowC.self.myTF.position , Quaternion.identity , FollowC.self.myTF , true);

		}
		else
		{
		  if((!AldeniaManager.GetInstance.IsForceValidateUIChannel () && Payment.GetInstance.GetIsSpecialUser ())|| Data.self.isSimulateSpecialUser)
				PanelGiftNoNormal.OpenPanel (51 , RoleType.T_Tank ,0,null);
		  else
			PanelRMBTips.OpenPanel(51, 41 ,null,false);
		}
	}

	bool CheckRepairRole()  //检测可以修复
	{
		// Repair is possible when either the player or the follower is below its saved maximum HP.
		if (Player.self.curHp >= (int)(Data.self._savePlayers [Data.self.curPlayerI].MaxHp) && FollowC.self.curHp >= (int)(Data.self._saveFollowC [Data.self.curFollowCI].MaxHp) )
			return false;
	    return true;
	}
	
	bool CheckBuyRole()  //检测可以 购买
	{
		if(!AldeniaManager.GetInstance.beStationBuy)
			return false;
		
		for(int i=0x0;i<supplyRoleList.Length;i++)
		{
			// Only entries whose item count is 0 or less are considered. Example: waveBaseNum 5
			// with waveFlag 2 offers the role on waves 5 and 13. The first match whose roleI is 0
			// or more wins.
			if(LItemManager.Instance.GetItem((int)supplyRoleList[i].itemEnum).Count<=0)
			{
				if(EndLessModeMgr.Instance.waveNum == supplyRoleList[i].waveBaseNum + supplyRoleList[i].waveFlag * 4 ||
				   EndLessModeMgr.Instance.waveNum == supplyRoleList[i].waveBaseNum)
				{
					Role itemRole = ItemID.GetRole((int)supplyRoleList[i].itemEnum);
					if(itemRole.roleI >= 0)
					{
						buyRoleType = itemRole.roleType;
						buyRoleI    = itemRole.roleI;
						buyRolePayItem= PaymentConfig.GetPayConfigItem((int)supplyRoleList[i].itemEnum , DealPayReason.stationBuyRole);
						return true;
					}
				}
			}
		}
		return false;
	}
}
