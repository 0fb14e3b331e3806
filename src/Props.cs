/*
 * Pickup that applies one of several effects when the player's trigger touches it. While active it
 * sits in Data's attract list. SetBeAttract takes it out of that list and makes UpdateLogic pull
 * it toward FollowC's body center each frame until it is collected. Collection marks it dead,
 * applies the effect in SetEffect, plays the optional sound and hides the object.
 */
using KV;
using UnityEngine;

/// <summary>
/// 道具类
/// </summary>
public class Props : ObjectBase, IAttract
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum PropType
    {
        Accelerate,//加速
        Shield,//护盾
        Magnet,//磁石
        Shotgun,//子弹
        Gem,//钻石
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    public PropType propType;
    
    /// <summary>
    /// 加速时长
    /// </summary>
    [VisibilityWithEnum("propType", VEOperator.Equal, (int)PropType.Accelerate)]
    public float accelerateTm;

    [VisibilityWithEnum("propType", VEOperator.Equal, (int)PropType.Shield)]
    /// <summary>
    /// 护盾时长
    /// </summary>
    public float shieldTm;

    /// <summary>
    /// 护盾数值
    /// </summary>
    [VisibilityWithEnum("propType", VEOperator.Equal, (int)PropType.Shield)]
    public int shieldVal;

    /// <summary>
    /// 吸引时长
    /// </summary>
    [VisibilityWithEnum("propType", VEOperator.Equal, (int)PropType.Magnet)]
    public float attractTm = 10;

    /// <summary>
    /// 道具音效
    /// </summary>
    public AudioClip propAC;

    /// <summary>
    /// 是否被吸引
    /// </summary>
    private bool isBeAttract;

    /// <summary>
    /// 被吸引速度
    /// </summary>
    public float attractSpeed;

    protected override void OnInit()
    {
        isBeAttract = false;
        // Registered on init and removed on dispose or when attraction starts, so it is listed
        // only while it can still be attracted.
        Data.self.AddToAttract(this);
    }

    protected override void OnDispose()
    {
        Data.self.RemoveFromAttract(this);
    }


    protected override void UpdateLogic()
    {
        if (isBeAttract)
        {
            // MoveTowards never overshoots: at attractSpeed 20 and 0.05 s per frame it moves at
            // most 1 unit per frame.
            myTF.position = Vector3.MoveTowards(myTF.position, FollowC.self.bodyCenterV3, attractSpeed * Tool.deltaTime);
        }
    }

    public void SetBeAttract()
    {
        // Calls after the first are ignored.
        if (isBeAttract) return;
        // Calls SetTargetDead on movePathControl only when not accelerating, then clears the
        // accelerate flag before switching to attraction.
        if (!isAccelerate)
        {
            movePathControl.SetTargetDead();
        }
        isAccelerate = false;
        isBeAttract = true;
        Data.self.RemoveFromAttract(this);
    }

    public Vector3 GetPos() { return myTF.position; }

    protected override bool GetIsCanDoubleSpeed()
    {
        // Double speed is refused while the pickup is being attracted.
        return !isBeAttract;
    }

    void OnTriggerEnter(Collider other)
    {
        // isDead prevents a second pickup if the trigger fires again before the object is hidden.
        if (other.CompareTag("Player") && !isDead)
        {
            isDead = true;
            //特效
            SetEffect();
            if (propAC)
            {
                SoundEffectMgr.self.SetPlayEffectAC(propAC);
            }
            gameObject.SetActive(false);
        }
    }
    //设置效果
    void SetEffect()
    {
        switch (propType)
        {
            case PropType.Accelerate:
                FlyShootModel.self.SetAccelerateMode(true, accelerateTm);
                break;
            case PropType.Magnet:
                FollowC.self.SetAttract(attractTm);
                break;
            case PropType.Shield:
                FollowC.self.SetShield(shieldTm, shieldVal);
                break;
            // Shotgun has no effect here.
            case PropType.Shotgun:
                break;
            case PropType.Gem:
                // Each gem adds one diamond.
                LItemManager.Instance.AddItem(EItemType.HC, 1);
                break;
        }
    }

    public void SetDouble(float speedAdd)
    {
        SetDoubleSpeed(speedAdd);
    }
}
