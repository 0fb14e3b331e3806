/*
 * Drives the king animator through StateI from KingToolState, ignoring requests once the boss is
 * dead.
 */
using DG.Tweening;
using UnityEngine;

public class MonsterKingTool : MonoBehaviour
{
    public static MonsterKingTool self;
    [CNName("玩具国王动画控制器")]
    public Animator kingAni;

    public enum KingToolState
    {
        待机=0,
        嘲讽,
        攻击,
        死亡,
        发抖
    }
    /// <summary>
    /// Local position from Awake. It is restored, with a zeroed rotation, on every enable, so a
    /// reused boss starts from its original pose after the death tween moved it.
    /// </summary>
    Vector3 oldPos;
    // Use this for initialization
    void Awake()
    {
        self = this;
        oldPos=transform.localPosition;
    }

    private void OnEnable()
    {
        self.transform.localPosition = oldPos;
        self.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void SetState(KingToolState state)
    {
        if (BossKingOfTool.self.isDead)
        {
            return;
        }
        kingAni.SetInteger("StateI",(int)state);
    }
    public void SetDaed()
    {
        self.SetState(KingToolState.死亡);
        self.transform.DOMoveY(transform.position.y - 5, 1);
        self.transform.DORotate(Vector3.zero, 1);
    }
}
