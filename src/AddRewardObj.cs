/*
 * Spawns reward objects from the shared object pool one unit above a target transform. The count
 * is either fixed or random, and any spawned object with a Coin is scattered at once.
 */
using UnityEngine;
using System;
using KV;
using UTools;

[Serializable]
public class AddRewardObj
{
	public GameObject rewardObj;
	public bool BeRewardProbability;//是否是概率掉落
	[VisibilityWithBoolAttribute("BeRewardProbability",true)]
	public int minRewardNum;//物体个数
	[VisibilityWithBoolAttribute("BeRewardProbability",true)]
	public int maxRewardNum;//物体个数
	[VisibilityWithBoolAttribute("BeRewardProbability",false)]
	public int RewardNum;//物体个数
	public void SetAddRewardObj(Transform targetPos)
	{
		// Integer Random.Range excludes its upper bound, so minRewardNum 1 and maxRewardNum 4
		// yield 1, 2 or 3 objects.
		int rewardNum = BeRewardProbability ? UnityEngine.Random.Range(minRewardNum,maxRewardNum) : RewardNum;
		for (int i = 0; i < rewardNum; i++)
		{
			GameObject itemObj = Data.self.objectPool.SetSpawn (rewardObj, targetPos.position + Vector3.up, targetPos.rotation, null, true);
			if(itemObj.GetComponent<Coin>())
			{				
				itemObj.GetComponent<Coin>().CoinExplode();
			}
		}
	}
}
