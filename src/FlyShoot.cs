/*
 * Fires bullets from every fire point on a cooldown and spawns them through the shared object
 * pool. Update counts down tempFireCd, which starts at delayTm on each enable and resets to
 * CurFireCD after each volley. In burst mode, CurSecondShootNum counts volleys, and after
 * SecondShootNum of them CurSecondIntervalTm holds fire for SecondShootIntervalTm. getBulletType
 * picks each bullet's prefab by weighted chance, and creatBullet scatters the spawn point around
 * the fire point, pitching tilt-capable bullets that land near the top or bottom edge.
 */
using System;
using KV;
using UnityEngine;

public class FlyShoot : MonoBehaviour {

    [Serializable]
    public class BulletType {

        public GameObject BulletObj;

        /// <summary>
        /// Selection weight that getBulletType consumes in array order against a draw in 0..1; any
        /// share left over after all weights falls back to index 0.
        /// </summary>
        [Range (0, 1)]
        public float creatMutiple;

        public bool isCanTitle;

        public float titleAngle;

        public TiltType titleType;

    }

    //Y轴倾斜类型
    public enum TiltType {
        Normal,
        Special
    }

    public BulletType[] Bullets;

    public Transform[] FirePoint;

    public float bulletCreatRadius;

    public float bulletCreatTitleHeigh;

    [NonSerialized]
    public int CurBulletNumber;


    public float CurFireCD = 0.05f;

    public float delayTm;

    public bool IsSecondShootType;

    [VisibilityWithBool ("IsSecondShootType", true)]
    public int SecondShootNum;
    [VisibilityWithBool ("IsSecondShootType", true)]
    public float SecondShootIntervalTm;
    //当前颗弹计时
    private float CurSecondIntervalTm;
    private int CurSecondShootNum;


    float tempFireCd;

    [CNName("攻击音效", false)]
    public AudioClip AttackAudioClip;

    void OnEnable () {

        tempFireCd = delayTm;

        CurSecondIntervalTm = 0f;
        CurSecondShootNum = 0;
    }

    void Update () {

        if (IsSecondShootType) {
            // The reset runs before the countdown, so the pause begins in the frame after a
            // burst's last volley; outside burst mode CurSecondIntervalTm stays 0 and never blocks
            // firing.
            if (CurSecondShootNum >= SecondShootNum) {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }

            if (CurSecondIntervalTm > 0) {
                CurSecondIntervalTm -= Tool.deltaTime;
            }

        }

        tempFireCd -= Tool.deltaTime;
        if (tempFireCd <= 0 && CurSecondIntervalTm <= 0) {
            SoundEffectMgr.self.SetPlayEffectAC (AttackAudioClip);
            tempFireCd = CurFireCD;
            for (int i = 0; i < FirePoint.Length; i++) {
                creatBullet (getBulletType (), FirePoint[i]);
            }
            CurSecondShootNum++;
        }
    }

    void creatBullet (int num, Transform oriPos) {

        Vector3 pos;
        Vector3 angle = Vector3.zero;

        if (Bullets[num].isCanTitle != true) {
            // Non-tilting bullets stay inside a square shrunk by bulletCreatTitleHeigh, so radius
            // 2 and height 0.5 allow an offset of at most 1.5 on x and y.
            float tempLimt = bulletCreatRadius - bulletCreatTitleHeigh;
            pos = new Vector3 (UnityEngine.Random.Range (oriPos.position.x - tempLimt, oriPos.position.x + tempLimt), UnityEngine.Random.Range (oriPos.position.y - tempLimt, oriPos.position.y + tempLimt), oriPos.position.z);;

        } else {
            pos = new Vector3 (UnityEngine.Random.Range (oriPos.position.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius), UnityEngine.Random.Range (oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), oriPos.position.z);
            // Only a point in the outer band of height bulletCreatTitleHeigh is pitched: positive
            // titleAngle above the fire point, negated below it.
            if (Mathf.Abs (pos.y - oriPos.position.y) >= bulletCreatRadius - bulletCreatTitleHeigh) {
                if (pos.y > oriPos.position.y) {
                    angle = new Vector3 (Bullets[num].titleAngle, 0, 0);
                } else {
                    angle = new Vector3 (- Bullets[num].titleAngle, 0, 0);
                }
            } else {
                angle = Vector3.zero;
            }

        }

        Data.self.objectPool.SetSpawn (Bullets[num].BulletObj, pos, Quaternion.Euler (angle));
    }

    int getBulletType () {
        // A draw of 0.7 with weights 0.5 and 0.5 fails index 0, leaves 0.2, and returns index 1.
        float tempNumber = UnityEngine.Random.Range (0, 1f);

        for (int i = 0; i < Bullets.Length; i++) {
            if (Bullets[i].creatMutiple >= tempNumber) {
                return i;
            } else {
                tempNumber -= Bullets[i].creatMutiple;
            }
        }
        return 0;
    }

    void OnDisable () {
    }
}
