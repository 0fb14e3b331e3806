/*
 * Base for projectiles: keeps the cached transform, the shooter's side, and the layer a struck
 * object must be on to count as a target.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    protected Transform thisTF;

    /// <summary>
    /// 发射者类型
    /// </summary>
    public enum SelfType
    {
        Player,
        Enemy,
        FollowT,
        FollowC,
        SupportPlane,
    }
    public SelfType selfType;

    protected int attackTargetLayer;

    /// <summary>
    /// Player, FollowT and FollowC shots aim at the "Enemy" layer and Enemy shots at the "Player"
    /// layer; any other type leaves the field unchanged.
    /// </summary>
    protected void SetCheckTargetLayerMask()
    {
        if (selfType == SelfType.Player || selfType == SelfType.FollowT || selfType == SelfType.FollowC)
        {
            attackTargetLayer = LayerMask.NameToLayer("Enemy");
        }
        else if (selfType == SelfType.Enemy)
        {
            attackTargetLayer = LayerMask.NameToLayer("Player");
        }
    }
}
