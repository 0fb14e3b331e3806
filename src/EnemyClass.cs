/*
 * Serializable inspector data describing one enemy to spawn: prefab and path name, spawn flags and
 * delay, attack distance, walk and attack types, HP, and a spawn position relative to the screen
 * size. WalkCon groups an optional walk-in route: the path, a spawn transform bound to it, the
 * walk time and the direction precision. Neither class contains logic; spawner code reads these
 * fields.
 */
using UnityEngine;

[System.Serializable]
public class EnemyClass{

	[CNName("生成怪物预制体")]
	public GameObject Obj;
	[CNName("生成怪物的路径")]
	public string monsterName;
	public bool isSpecialEnemy=false;//当前怪物为特殊怪物    运载石头的怪物、巫女怪物
	public bool isDeadCreat=false;//当前怪物死亡在生成时则为true
	[KV.VisibilityWithBool("isDeadCreat",false)]
	public float NextTime=0;

	public bool IsLeft=false;//当前怪物是否改变方向


	//怪物的判定距离
	[CNName("怪物攻击距离")]
	public float attackDistance;

	[CNName("怪物名称")]
	public MonsterAni.EnemyName enemyName = MonsterAni.EnemyName.PuTongShiBing;
	[KV.VisibilityWithEnum("enemyName", true, new int[] { (int)MonsterAni.EnemyName.PuTongShiBing })]
	public MonsterAni.WalkTypePuTongShiBing putongshibingWalk;
	[KV.VisibilityWithEnum("enemyName", true, new int[] { (int)MonsterAni.EnemyName.PuTongShiBing })]
	public MonsterAni.AttackTypePuTongShiBing putongshibingAttack;

	[CNName("是否需要路径入场")]
	public bool isNeedWalkIn=false;
	[KV.VisibilityWithBool("isNeedWalkIn",true)]
	public WalkCon walkCon;

	[CNName("设置的血量值")]
	public int setHpCount;//怪物血量

	[CNName("生成小怪的位置(依据当前屏幕尺寸)")]
	public float CreatPositionOfView = 1f;


}

/// <summary>
/// Only referenced from EnemyClass.walkCon, which the inspector attribute ties to isNeedWalkIn.
/// </summary>
[System.Serializable]
public class WalkCon
{
	[CNName("行走路径")]
	public WalkPathControl walkPath;
	[CNName("怪物生成位置与行走路径绑定")]
	public Transform creatPosition;
	[CNName("怪物行走路径下的时间越小越快")]
	public float walkTime;
	[CNName("是否在引导时不激活")]
	public bool isNotAwake=false;
	[CNName("路径方向精度越小越精确")]
	public float walkExactValue=0.2f;
}
