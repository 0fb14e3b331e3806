/*
 * Scene-set lucky-draw configuration: per-mode cost and draw count, plus weighted reward lists,
 * reached through a static instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CostLuckyDatas{
	public PayTypeEnum payType;
	public int findNums;
	public int costNums;
}

[Serializable]
public class RewardDatas{
	public ItemEnum getItemId;
	public int rewardNums;
	public int percent;
}

public class LuckyData : MonoBehaviour {
	public static LuckyData self;
	public CostLuckyDatas[] costLuckyDatas;
	public List<RewardDatas> nomalRewardDatas;
	public List<RewardDatas> specialRewardDatas;
	public List<RewardDatas> fixRewardDatas;

	void Awake(){
		// Readers go through self, which stays null until this Awake runs.
		self = this;
	}
}
