/*
 * Ends the king's 发抖 state after shiveTime seconds of Time.deltaTime by requesting 嘲讽 from
 * MonsterKingTool. The timer restarts on every entry.
 */
using UnityEngine;

public class KingShiverAni : StateMachineBehaviour
{
    
    [CNName("发动持续时间")]
    public float shiveTime;
    float recordShiverTime;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        recordShiverTime = shiveTime;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        recordShiverTime -= Time.deltaTime;
       
        // Once the time is up, the request repeats every frame until the animator leaves this
        // state.
        if (recordShiverTime <= 0)
        {
            WDebug.WLog("发抖结束进入嘲讽动作");
            MonsterKingTool.self.SetState(MonsterKingTool.KingToolState.嘲讽);

        }
       
    }
}
