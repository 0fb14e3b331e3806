/*
 * Reveals a set of enemies placed in the scene the first time a player enters this trigger. Each
 * one is initialised through Enemy.SpawnInit with its inspector settings and linked to an
 * EnemyCreat on the same object when one is present. The enemies are only shown at that point.
 * ActiveEnemies later sets their isAwake flag, and SetDetectionRadius zeroes each one's detection
 * radius.
 */
using UnityEngine;

/// <summary>
/// 场景内在触发器简单控制怪物
/// </summary>
public class SceneEnemyCreat : MonoBehaviour
{
    [System.Serializable]
    public class EnemyProperty//怪物
    {
        [CNName("在场景中要显示的怪物")]
        public GameObject enemy;
        [CNName("入场动画")]
        public IdleType idleType;
        [CNName("小怪名称")]
        public MonsterAni.EnemyName enemyName;
        /// <summary>
        /// The walk and attack type fields apply only to PuTongShiBing; for every other enemyName
        /// the getters below pass 0.
        /// </summary>
        [KV.VisibilityWithEnum("enemyName", true, new int[] { (int)MonsterAni.EnemyName.PuTongShiBing })]//普通士兵行走类型
        public MonsterAni.WalkTypePuTongShiBing putongshibingWalk;//类型
        [KV.VisibilityWithEnum("enemyName", true, new int[] { (int)MonsterAni.EnemyName.PuTongShiBing })]//普通士兵攻击类型
        public MonsterAni.AttackTypePuTongShiBing putongshibingAttack;
        [CNName("攻击距离")]
        public float attackDistance;
        [CNName("设置的血量值")]
        public int setHpCount;


    }

    [Header("要显示的场景怪物属性")]
    public EnemyProperty[] SceneEnemys;//显示的在场景中的敌人

    /// <summary>
    /// Set after the first qualifying entry and never cleared, so the reveal happens once per
    /// component lifetime.
    /// </summary>
    bool isTriggle = false;

    private void OnTriggerEnter(Collider other)
    {
        //已经显示啦
        if (isTriggle)
        {
            return;
        }
        //碰撞对消除碰撞数据
        if (other.gameObject.layer == Data.self.playerLayer && other.gameObject.GetComponent<Player>() != null)
        {
            WDebug.WLog("SceneEnemyCreat设置Active出现怪物只是展示没有逻辑",
                                       "当前攻击怪物数量：" + Data.self.curAttakEnemyNum);
            // This needs both the player layer and a Player component on the same object; other
            // colliders on that layer are ignored.
            ShowEnemy();

            isTriggle = true;
        }
    }

    /// <summary>
    /// 显示场景以怪物
    /// </summary>
    private void ShowEnemy()
    {
        //如果怪物生成器包含enemyCreat组件属性，则将清除计数数量属性设为真
        EnemyCreat enemyCreat = GetComponent<EnemyCreat>();
        if (enemyCreat != null)
        {
            // Set before the loop, so the flag is already true when each enemy links to this
            // EnemyCreat.
            enemyCreat.isHaveSceneEnemy = true;
        }

        //生成场景中的怪物
        Enemy enemy = null;
        for (int i = 0; i < SceneEnemys.Length; i++)
        {
            // Entries without an Enemy component are still shown and linked, just not initialised.
            SceneEnemys[i].enemy.gameObject.SetActive(true);
            enemy = SceneEnemys[i].enemy.GetComponent<Enemy>();
            // Every entry must carry a Biont component for the link at the end of the loop, which
            // runs even when enemyCreat is null.
            if (enemy != null)
            {
                enemy.SpawnInit(true,
                    SceneEnemys[i].idleType,
                    GetWalkType(SceneEnemys[i]),
                    false,
                    null,
                    GetAttackTypeByName(SceneEnemys[i]),
                    SceneEnemys[i].attackDistance,
                    SceneEnemys[i].setHpCount
                    );

            }
            //给怪物加上清除数量计数标记，如果enemyCreat存在
            SceneEnemys[i].enemy.GetComponent<Biont>().InitParent(enemyCreat);
        }
    }

    #region Get

    /// <summary>
    /// 获取action类型
    /// </summary>
    /// <param name="property">具体某只怪物</param>
    /// <returns>步行类型</returns>
    private int GetWalkType(EnemyProperty property)
    {
        int walkType = 0;
        switch (property.enemyName)
        {
            case MonsterAni.EnemyName.PuTongShiBing:
                walkType = (int)property.putongshibingWalk;
                break;
            default:
                break;
        }
        return walkType;

    }

    /// <summary>
    /// 通过名称获取攻击类型
    /// </summary>
    /// <param name="property">怪物</param>
    /// <returns>攻击类型</returns>
    private int GetAttackTypeByName(EnemyProperty property)
    {
        int walkType = 0;
        switch (property.enemyName)
        {
            case MonsterAni.EnemyName.PuTongShiBing:
                walkType = (int)property.putongshibingAttack;
                break;
            default:
                break;
        }
        return walkType;

    }
    #endregion

    /// <summary>
    /// 激活怪物Active
    /// </summary>
    public void ActiveEnemies()
    {
        WDebug.WLog("SceneEnemyCreat激活怪物,开始运行怪物逻辑");
        for (int i = 0; i < SceneEnemys.Length; i++)
        {
            if (SceneEnemys[i].enemy.GetComponent<Enemy>() != null)
            {
                // Entries without an Enemy component are skipped.
                SceneEnemys[i].enemy.GetComponent<Enemy>().isAwake = true;
            }
        }
    }
    /// <summary>
    /// 关闭检测半径--试图解决一定条件下不攻击问题
    /// </summary>
    public void SetDetectionRadius()
    {
        for (int i = 0; i < SceneEnemys.Length; i++)
        {
            if (SceneEnemys[i].enemy.GetComponent<Enemy>() != null)
            {
                SceneEnemys[i].enemy.GetComponent<Enemy>().detectionRadius = 0f;
            }
        }
    }

}
