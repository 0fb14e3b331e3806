/*
 * Animation events that chain the king's states. The end of 待机 starts 嘲讽, the end of 嘲讽 starts 攻击,
 * and the end of 攻击 or 发抖 returns to 待机; the attack end also makes the soldier throw a bomb. The
 * death event runs the king along Z and then recycles the whole boss.
 */
using DG.Tweening;
using UnityEngine;

public class MonsterKingToolAni : MonoBehaviour
{
    [CNName("国王死亡时奔跑距离")]
    public float deadMoveDis;
    [CNName("国王死亡时奔跑时间")]
    public float deadMoveTime;
    public void OnIdleEnd()
    {
        WDebug.WLog("出场动画结束");
        MonsterKingTool.self.SetState(MonsterKingTool.KingToolState.嘲讽);
        // Each end of 待机 also marks the boss awake and gives control back to the player.
        BossKingOfTool.self.isAwake = true;//苏醒了 可以攻击player了。
        Player.self.IsDisControl = false;//玩家情况失控，变为都由玩家输入

    }
    public void OnSneerStart()
    {
        WDebug.WLog("嘲讽动画开始");
    }
    public void OnSneerEnd()
    {
        WDebug.WLog("嘲讽动画结束");
        MonsterKingTool.self.SetState(MonsterKingTool.KingToolState.攻击);
        
    }
    /// <summary>
    /// 害怕动画播放结束
    /// </summary>
    public void OnShiverEnd()
    {
        WDebug.WLog("害怕发抖动作结束");
        MonsterKingTool.self.SetState(MonsterKingTool.KingToolState.待机);

    }
    public void OnAttackEnd()
    {
        WDebug.WLog("攻击动作结束");
        MonsterKingTool.self.SetState(MonsterKingTool.KingToolState.待机);
        MonsterKingSoldier.self.SetAniState(MonsterKingSoldier.KingSoldierState.扔炸弹);
    }

    //玩具国王
    public void OnDeadAni()
    {
        // The target Z is this component's Z plus deadMoveDis, applied to the king over
        // deadMoveTime.
        MonsterKingTool.self.transform.DOMoveZ(transform.position.z + deadMoveDis, deadMoveTime).OnComplete(() =>
                                                              {
                                                                  Pool.SetRecycleOrDestroy(BossKingOfTool.self.gameObject);
                                                              });
    }
}
