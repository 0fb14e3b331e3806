/*
 * While the king's idle state plays, counts the damage taken since the last trigger. Each time it
 * reaches one step of the chapter's per-step boss health, MonsterKingTool switches to 发抖.
 */
using UnityEngine;

public class KingIdleAni : StateMachineBehaviour
{
    BossKingOfTool bossKingTool;
    
    float reducehHp;
    float baseHp;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        bossKingTool = BossKingOfTool.self;
        reducehHp=bossKingTool.curHp;
        baseHp = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[(int)bossKingTool.bossType].BossHpOfOne;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Example: with a step of 500 and a reference of 3000, health of 2500 or lower triggers,
        // and the reference moves to the current health.
        if (reducehHp-BossKingOfTool.self.curHp>=baseHp)
        {
            reducehHp = bossKingTool.curHp;
            MonsterKingTool.self.SetState(MonsterKingTool.KingToolState.发抖);
        }
    }
}
