/*
 * Animation events for a bomb-throwing soldier. OnAttackEnd spawns bombObj from the object pool at
 * firePoint. Only when isKingSoldier is set do the come and attack ends also return the king's
 * soldier to 待机.
 */
using UnityEngine;

public class MonsterKingSoldierAni : MonoBehaviour
{
    [CNName("士兵扔出的炸弹")]
    public GameObject bombObj;
    [CNName("炸弹生成位置")]
    public Transform firePoint;
    [CNName("是否是玩具国王上的士兵")]
    public bool isKingSoldier;
    public void OnComeEnd()
    {
        if (isKingSoldier)
        {
            MonsterKingSoldier.self.SetAniState(MonsterKingSoldier.KingSoldierState.待机);
        }
    }
    public void OnAttackEnd()
    {
        WDebug.WLog("扔炸弹动作结束");
        Data.self.objectPool.SetSpawn(bombObj,firePoint.position,Quaternion.identity,null,true);
        if (isKingSoldier)
        {
            MonsterKingSoldier.self.SetAniState(MonsterKingSoldier.KingSoldierState.待机);
        }
    }

}
