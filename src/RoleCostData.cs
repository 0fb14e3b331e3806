/*
 * Inspector-edited tables for role prices, upgrade and repair costs and UI stats, reached through
 * a static instance assigned in Start. Attack is baseAttack plus attackWithLevel times level,
 * taken from the tank or plane table. Fight power combines that attack with HP from Data's
 * property arrays through per-role multipliers. getRepairCost turns a repair percentage into a
 * price by scanning repairCost in array order.
 */
using UnityEngine;
[System.Serializable]
public class CostDatas
{
    [CNName("购买消耗类型", false)]
	public PayTypeEnum costType;
    [CNName("购买物品ID",false)]public ItemEnum buyItemId;
    [CNName("购买数目", false)]
	public int buyNums;
	[CNName("价格", false)]
	public int costNum;
}
[System.Serializable]
public class RoleCost
{   
    [CNName("购买角色花费", false)]
	public CostDatas buyRoleCost;

    [CNName("是否可以使用碎片获得", false)]
	public bool beUseDebris;

    [KV.VisibilityWithBool("beUseDebris",true)]
    public ItemEnum debrisType;

    [KV.VisibilityWithBool("beUseDebris", true)]
	public int costDedirsNum;
}
/// <summary>
/// Per-role UI stats; the index matches the role index used with Data's property arrays.
/// </summary>
[System.Serializable]
public class RoleProperty
{
	public int starLv;
	public int baseAttack;
	public int attackWithLevel;
	public float fightMulitpleWithHp;
	public float fightMulitpleWithAttack;
}
[System.Serializable]
public class RepairCostData
{
	[CNName("修复百分比", false)]
	public int repairPercent;
	[CNName("花费类型", false)]
	public PayTypeEnum costType;
	[CNName("花费价格", false)]
	public int costNum;
}
public class RoleCostData : MonoBehaviour {
    public static RoleCostData self;
    [Header("修复消耗按百分比")]
    public RepairCostData[] repairCost;
    [Header("最大等级")]
    public int MaxLevel;
    [Header("直接升至最大等级消耗")]
    public CostDatas maxLevelCost;
    [Header("坦克数据属性UI使用")]
    public RoleProperty[] tankProperty;
    [Header("飞机数据属性UI使用")]
    public RoleProperty[] planeProperty;
    [Header("坦克购买价格")]
    public RoleCost[] buyTankCost;
    [Header("飞机购买价格")]
    public RoleCost[] buyPlaneCost;
    [Header("每升一级需要的消耗")]
    public CostDatas[] upLVCost;
	void Start()
	{
		self = this;
	}
	/// <summary>
	/// Types other than Play and T_Plane give 0.
	/// </summary>
	public int getRoleAttack(RoleType roleType, int roleI, int lv)
	{
		if (roleType == RoleType.Play)
		{
			return tankProperty[roleI].baseAttack + tankProperty[roleI].attackWithLevel * lv;
		}
		else if (roleType == RoleType.T_Plane)
		{
			return planeProperty[roleI].baseAttack + planeProperty[roleI].attackWithLevel * lv;
		}
		return 0;
	}
	/// <summary>
	/// Attack 50 with fightMulitpleWithAttack 2, plus HP 300 with fightMulitpleWithHp 0.5, gives
	/// 100 + 150 = 250, truncated to int.
	/// </summary>
	public int getRoleFight(RoleType roleType,int roleI, int lv)
	{
		if (roleType == RoleType.Play)
		{
			int hp = (int)Data.self.PlayerPropertys[roleI].BaseHp + (int)Data.self.PlayerPropertys[roleI].HpAddWithLevel * lv;
			return (int)(getRoleAttack(roleType,roleI,lv) * tankProperty[roleI].fightMulitpleWithAttack + hp * tankProperty[roleI].fightMulitpleWithHp);
		}
		else if (roleType == RoleType.T_Plane)
		{
			int hp = (int)Data.self.FollowCPropertys[roleI].BaseHp + (int)Data.self.FollowCPropertys[roleI].HpAddWithLevel * lv;
			return (int)(getRoleAttack(roleType,roleI,lv) * planeProperty[roleI].fightMulitpleWithAttack + hp * planeProperty[roleI].fightMulitpleWithHp);
		}
		return 0;
	}

    /// <summary>
    /// 100 gives null. Otherwise the first entry whose repairPercent is below percent wins, so with
    /// entries 80, 50, 20 a percent of 60 picks 50. A percent of 0 picks the last entry, and a
    /// percent that is below every entry, such as 10, gives null.
    /// </summary>
    public CostDatas getRepairCost(int percent)
    {
        if (percent == 100)
        {
            return null;
        }
        // Only costType and costNum are filled; buyItemId and buyNums keep their defaults.
        CostDatas val = new CostDatas();
        for (int i = 0; i < repairCost.Length; i++)
        {
            if (percent > repairCost[i].repairPercent)
            {
                val.costType = repairCost[i].costType;
                val.costNum = repairCost[i].costNum;
                return val;
            }
            else if (percent == 0)
            {
                val.costType = repairCost[repairCost.Length - 1].costType;
                val.costNum = repairCost[repairCost.Length - 1].costNum;
                return val;
            }
        }
        return null;
    }
}
