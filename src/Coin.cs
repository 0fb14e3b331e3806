/*
 * Pickup coin with two modes, chosen by Data.self.beFlyModel. In normal mode it falls under
 * gravity; CoinExplode throws it up and forward or back, it waits MoveTm, and then it homes on the
 * player once within attractDis on z. In fly mode it becomes a trigger without gravity, joins the
 * attract list and homes on FollowC at once. Touching the player adds 1 coin for silver or 3 for
 * gold, plays the sound and deactivates the coin.
 */
using DG.Tweening;
using UnityEngine;

public class Coin : MonoBehaviour,IAttract {
    public enum CoinEnum
    {
        GoldCoin,
        SilverCoin,
    }
    public CoinEnum _coinEnum;

    Transform thisTF;

    public AudioClip coinAC;

    bool IsCanCoinMove;//是否可以飞向玩家

    public float MoveTm = 1;//爆炸下落时间
    public float ExplodeRadiusMin;//爆炸左右掉落范围
    public float ExplodeRadiusMax;//爆炸左右掉落范围
    public float ExplodeHighMin;//爆炸弹起范围
    public float ExplodeHighMax;//爆炸弹起范围

    public float speed =30;//金币飞向玩家的速度
    Rigidbody thisRigidbody;
    BoxCollider boxCollider;

    public float attractDis = 5;

    float tempWaitTm;//防止缩放导致碰撞body组件无法检测碰撞
    bool stayForMove;

    private void Awake()
    {
        thisTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        boxCollider = GetComponent<BoxCollider>();
    }

    private void OnEnable()
    {
        IsCanCoinMove = false;
        stayForMove = false;
        // The mode is read on each enable, so a spawned coin follows whichever mode is active at
        // that moment.
        boxCollider.isTrigger = Data.self.beFlyModel;
        thisRigidbody.useGravity = !Data.self.beFlyModel;
        if (Data.self.beFlyModel)
        {
            Data.self.AddToAttract(this);
            thisRigidbody.velocity = Vector3.zero;
            // Update skips the explode wait and the attract distance in fly mode, so the coin
            // flies to the plane at once.
            SetCoinMoveToCollect();
        }
    }

    void Update ()
    {
        if (Player.self == null) return;
        if (IsCanCoinMove)
        {
            thisTF.position = Vector3.MoveTowards(thisTF.position, Data.self.beFlyModel ? FollowC.self.bodyCenterV3 : Player.self.bodyCenterV3, speed * Tool.deltaTime);
        }
        else
        {
            // In fly mode only the homing move runs, since OnEnable already started it.
            if (Data.self.beFlyModel) return;
            if (stayForMove)
            {
                tempWaitTm += Tool.deltaTime;
                if(tempWaitTm >= MoveTm)
                {
                    stayForMove = false;
                }
            }
            else
            {
                // Only z distance counts, so a coin level with the player on z is pulled in
                // however far it is to the side.
                if (Mathf.Abs(Player.self.myTF.position.z - thisTF.position.z) <= attractDis)
                {
                    IsCanCoinMove = true;
                }
            }
        }
    }
    private void OnDisable()
    {
        if (Data.self.beFlyModel) Data.self.RemoveFromAttract(this);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != Data.self.playerLayer) return;
        ColliderPlayer();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer) return;
        ColliderPlayer();
    }
    

    void ColliderPlayer()
    {
        if (_coinEnum == CoinEnum.SilverCoin)
        {
            Player.self.SetAddCoin(1);
        }
        else
        {
            Player.self.SetAddCoin(3);
        }

        SoundEffectMgr.self.SetPlayEffectAC(coinAC, 0.8f);

        gameObject.SetActive(false);
    }

    public void CoinExplode()
    {
        float r = Random.Range(0, 100);

        // Random.Range with ints gives 0 to 99, so each side has even odds; at z 10 with a radius
        // of 1 to 3, the target is 11 to 13 or 9 to 7.
        float zPos = r >= 50 ? Random.Range(thisTF.position.z + ExplodeRadiusMin, thisTF.position.z + ExplodeRadiusMax) : 
            Random.Range(thisTF.position.z - ExplodeRadiusMin, thisTF.position.z - ExplodeRadiusMax);
        //设置下落时间
        stayForMove = true;
        tempWaitTm = 0;
        thisTF.DOMoveY(thisTF.position.y + Random.Range(ExplodeHighMin, ExplodeHighMax), MoveTm);
        thisTF.DOMoveZ(zPos, MoveTm);
    }

    public void SetBeAttract()
    {
        // Ignored while the explode wait runs or once homing has begun; in fly mode the coin also
        // leaves the attract list so it is not picked again.
        if (stayForMove || IsCanCoinMove) return;
        IsCanCoinMove = true;

        if (Data.self.beFlyModel) Data.self.RemoveFromAttract(this);
    }

    public Vector3 GetPos()
    {
        return thisTF.position;
    }

    public void SetDouble(float speedAdd)
    {
        
    }

    void SetCoinMoveToCollect()
    {
        IsCanCoinMove = true;
    }

}
