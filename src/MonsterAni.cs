/*
 * Groups four enums; the component itself holds no fields or logic.
 */
using UnityEngine;

[System.Serializable]
public class MonsterAni : MonoBehaviour
{
    [System.Serializable]
    public enum EnemyName
    {
        普通士兵,
        /// <summary>
        /// The alias shares the first member's value 0, so the member after it continues at 1.
        /// </summary>
        PuTongShiBing = 普通士兵,
        旗子士兵,
        未区分动画,
    }

    [System.Serializable]
    public enum WalkTypePuTongShiBing
    {
        正步走,
        同手同脚走,
        大摇大摆走,
        举手走
    }

    [System.Serializable]
    public enum AttackTypePuTongShiBing
    {
        甩臂,
        头撞,
        挑衅,
        跳舞,
        扔炸弹
    }

    public enum EnemyAniType
    {
        行走,
        攻击,
        死亡
    }
}
