/*
 * Fires pooled bullets on a cooldown every frame. With isMoreBulletCreat set, every Bullets entry
 * spawns at its own Point; otherwise one entry, picked by weight, spawns at FirePoint. Spawn
 * height is randomised within bulletCreatRadius, tiltable entries tilt in the outer band, and an
 * optional sweep angle swings the shots. Burst mode pauses for SecondShootIntervalTm after every
 * SecondShootNum volleys.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour
{
    [CNName("是否一次生成多发子弹")]
    public bool isMoreBulletCreat = false;

    public BulletType[] Bullets;
    [CNName("子弹射击生成点")]
    public Transform FirePoint;
    public Transform FireEffect;
    [CNName("子弹生成半径_Y轴")]
    public float bulletCreatRadius;
    [KV.VisibilityWithBool("isMoreBulletCreat", true)]
    public float bulletCreatRadiusZ;
    [CNName("子弹偏移区域高度")]
    public float bulletCreatTitleHeigh;
    public float delayTm;

    public bool IsSecondShootType;
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public int SecondShootNum;
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;
    float CurSecondIntervalTm;
    int CurSecondShootNum;

    [CNName("攻击间隔(越小攻速越快)")]
    public float CurFireCD = 0.05f;
    float tempFireCd = 0;
    [CNName("攻击音效")]
    public AudioClip AttackAudioClip;

    public bool beChangeRotate = false;
    [KV.VisibilityWithBool("beChangeRotate", true)]
    public float minChangeAngle;
    [KV.VisibilityWithBool("beChangeRotate", true)]
    public float maxChangeAngle;
    [KV.VisibilityWithBool("beChangeRotate", true)]
    public float changeAngleSpeed;
    float curChangeAngle = 0;
    bool beAngleAdd = false;

    public float maxAngleX = 45f;//子弹的X轴欧拉角不能超过这个度数


    void OnEnable()
    {
        // Starts the cooldown at delayTm, so the first shot after each enable waits that long.
        tempFireCd = delayTm;
        CurSecondIntervalTm = 0;
        CurSecondShootNum = 0;

        curChangeAngle = 0;
        beAngleAdd = false;
    }

    void Update()
    {
        // The gun light goes off every frame and comes back on only on a frame that fires.
        Player.self.SetGunLight(false);
        if (IsSecondShootType)
        {
            // Burst example with SecondShootNum 3 and an interval of 0.5: the third volley brings
            // the count to 3, the next Update sets a 0.5 pause and clears the count, and firing
            // resumes once the pause drains.
            if (CurSecondShootNum >= SecondShootNum)
            {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }
            if (CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Tool.deltaTime;
            }
        }
        // The shot cooldown keeps draining during a burst pause, so the first volley after the
        // pause fires at once.
        tempFireCd -= Tool.deltaTime;
        UpdateChangelAngle();

        if (tempFireCd <= 0 && CurSecondIntervalTm <= 0)
        {
            SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
            Player.self.SetGunLight(true);
            tempFireCd = CurFireCD;
            if (isMoreBulletCreat)
            {
                for (int i = 0; i < Bullets.Length; i++)
                {
                    creatBullet(i, Bullets[i].Point);
                }
            }
            else
            {
                creatBullet(getBulletType(), FirePoint);
            }
            CurSecondShootNum++;
        }
    }

    void creatBullet(int num, Transform oriPos)
    {
        Vector3 creatPos;
        float tempRange;
        Vector3 angle = Vector3.zero;
        // Untiltable entries use only the inner band, which is the radius minus
        // bulletCreatTitleHeigh. For example, radius 1 and height 0.3 give y within ±0.7, which
        // never reaches the edge band where tiltable entries tilt.
        if (!Bullets[num].isCanTitle)
        {
            tempRange = bulletCreatRadius - bulletCreatTitleHeigh;
            if (isMoreBulletCreat)
            {
                creatPos = new Vector3(oriPos.position.x, Random.Range(oriPos.position.y - tempRange, oriPos.position.y + tempRange), Random.Range(oriPos.position.z, oriPos.position.z + bulletCreatRadiusZ));
            }
            else
            {
                creatPos = new Vector3(oriPos.position.x, Random.Range(oriPos.position.y - tempRange, oriPos.position.y + tempRange), oriPos.position.z);
            }
        }
        else
        {
            if (isMoreBulletCreat)
            {
                creatPos = new Vector3(oriPos.position.x, Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), Random.Range(oriPos.position.z, oriPos.position.z + bulletCreatRadiusZ));
            }
            else
            {
                creatPos = new Vector3(oriPos.position.x, Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), oriPos.position.z);
            }
            // Tiltable entries that land at or beyond the inner band edge tilt by titleAngle,
            // positive above the point and negative below. With radius 1 and height 0.3, an offset
            // of 0.8 tilts and an offset of 0.5 does not.
            if (Mathf.Abs(creatPos.y - oriPos.position.y) >= (bulletCreatRadius - bulletCreatTitleHeigh))
            {
                if (creatPos.y > oriPos.position.y)
                {
                    angle = new Vector3(Bullets[num].titleAngle, 0, 0);
                }
                else
                {
                    angle = new Vector3(-Bullets[num].titleAngle, 0, 0);
                }
            }
            else
            {
                angle = Vector3.zero;
            }
        }
        var tempAngle = oriPos.eulerAngles + angle + new Vector3(curChangeAngle, 0, 0);
        // eulerAngles reports X in the range 0–360, so only X values between maxAngleX and 180 are
        // capped. Negative tilts read as values near 360 and pass unchanged.
        if (tempAngle.x > maxAngleX && tempAngle.x < 180f)
        {
            tempAngle.x = maxAngleX;
        }
        GameObject temp = Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, creatPos, Quaternion.Euler(tempAngle));

        FlyBullet0 bullet0 = temp.GetComponent<FlyBullet0>();
        // Against a side target, FlyBullet0 bullets are tripled in size and aimed at the target's
        // shoot position. Every other spawn is set back to unit scale.
        if (bullet0 && Player.self.AutoAttackEnemy && Player.self.AutoAttackEnemy.isSideBiont)
        {
            temp.transform.localScale = 3 * Vector3.one;
            bullet0.SetDir(Player.self.AutoAttackEnemy.GetShootTarPos(), false);
        }
        else
        {
            temp.transform.localScale = Vector3.one;
        }

        if (FireEffect != null && !FireEffect.gameObject.activeSelf)
        {
            FireEffect.gameObject.SetActive(true);
        }
    }

    [System.Serializable]
    public class BulletType
    {
        public GameObject BulletObj;
        [CNName("子弹生成位置")]
        public Transform Point;
        [Range(0, 1)]
        public float creatMutiple;
        public bool isCanTitle = false;
        public float titleAngle;
        public TiltType titleType;
    }

    public enum TiltType
    {
        Normal,
        Special,
    }

    /// <summary>
    /// Weighted pick: draws r in the range 0–1 and walks the list, subtracting each weight until a
    /// weight is at least the remainder. With weights 0.2, 0.5, 0.3 and r = 0.6, the remainder
    /// after the first entry is 0.4, and 0.5 ≥ 0.4 picks index 1. If the weights sum below r, the
    /// pick falls back to index 0.
    /// </summary>
    int getBulletType()
    {
        var tempRandomNUm = Random.Range(0f, 1f);
        for (int i = 0; i < Bullets.Length; i++)
        {
            if (Bullets[i].creatMutiple >= tempRandomNUm)
            {
                return i;
            }
            else
            {
                tempRandomNUm -= Bullets[i].creatMutiple;
            }
        }
        return 0;
    }

    /// <summary>
    /// Ping-pongs curChangeAngle between minChangeAngle and maxChangeAngle, moving by
    /// changeAngleSpeed per unit of Tool.deltaTime. After each enable it starts downward from zero.
    /// With min −10, max 10 and speed 20, it reaches −10 after 0.5 units and then 10 after another
    /// 1.
    /// </summary>
    void UpdateChangelAngle()
    {
        if (!beChangeRotate)
            return;
        if (!beAngleAdd)
        {
            curChangeAngle -= changeAngleSpeed * Tool.deltaTime;
            if (curChangeAngle < minChangeAngle)
            {
                curChangeAngle = minChangeAngle;
                beAngleAdd = true;
            }
        }
        else
        {
            curChangeAngle += changeAngleSpeed * Tool.deltaTime;
            if (curChangeAngle > maxChangeAngle)
            {
                curChangeAngle = maxChangeAngle;
                beAngleAdd = false;
            }
        }
    }
}
