/*
 * Animation event for the end of the car's death clip: hides the boss's car and shows its first
 * death effect.
 */
using UnityEngine;

public class MonsterKingCarAni : MonoBehaviour
{
    
    /// <summary>
    /// 玩具国王车子
    /// </summary>
    public void OnDeadEnd()
    {
        WDebug.WLog("当前汽车死亡动画播放结束");
        BossKingOfTool.self.kingCar.SetActive(false);
        BossKingOfTool.self._Dead[0].EffectObj.SetActive(true);
    }
}
