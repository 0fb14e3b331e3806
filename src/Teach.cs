/*
 * Tutorial trigger: when the player enters it in chapter 0, it ends the move lesson and, after
 * attackTeachTime seconds, opens the attack lesson pointing at the attack button.
 */
using System;
using UnityEngine;

public class Teach : MonoBehaviour
{
    /// <summary>
    /// 攻击教学打开时间
    /// </summary>
    [CNName("攻击教学打开时间")]
    public float attackTeachTime;

    bool isCollider;

    static Action kg;

    void OnEnable()
    {
        isCollider = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Skipped on direct start, during the scene start sequence, or if it has already fired
        // since the last enable.
        if (isCollider || Data.self.isDirectStart || CameraMgr.self.isSceneStart)
        {
            return;
        }

        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null)
        {
            SetTeach();
            isCollider = true;
        }
    }

    void SetTeach()
    {
        if (Data.self.selectChapterI == 0)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Move);
            Tool.SetCoroutine(this, () =>
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Attack, GamePanel.self.attackBtn.transform, Data.self.selectChapterI);
            }, attackTeachTime, false);
        }
    }
}
