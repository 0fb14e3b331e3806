/*
 * Fires a burst for FollowC. After delay seconds it shoots shootNum volleys spaced shootCD apart,
 * then deactivates itself. Each volley lights every muzzle flash and spawns one bullet per FollowC
 * shoot point, aimed at FollowC's shoot target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FollowCNormalAttack : MonoBehaviour {
    public GameObject bullet;
    public GameObject[] gunflower;
    public AudioClip AttackAudioClip;
    public float delay;//发射寿命时间
    public int shootNum;//发射次数
    public float shootCD;//发射间隔

    private float shootTm;
    private int count;

    void OnEnable() {
        // Re-enabling restarts the burst. For example, delay 0.5, shootCD 0.2 and shootNum 3 fire
        // at about 0.5, 0.7 and 0.9 seconds.
        shootTm = Tool.time + delay;
        count = 0;
    }

    void Update() {
        if(count >= shootNum) {
            return;
        }
        if(FollowC.self == null) {
            return;
        }
        if (Tool.time >= shootTm) {
            shootTm = Tool.time + shootCD;
            Shoot();
            count++;
            if(count >= shootNum) {
                gameObject.SetActive(false);
            }
        }
    }

    private void Shoot() {
        for (int i = 0; i < gunflower.Length; i++) {
            gunflower[i].SetActive(true);
        }
        GameObject BulBullobj = null;
        for (int i = 0; i < FollowC.self.shootpoint.Length; i++) {
            BulBullobj = Data.self.objectPool.SetSpawn(bullet, FollowC.self.shootpoint[i].transform.position, Quaternion.identity, null, true).gameObject;
            if (BulBullobj.GetComponent<FollowCBullet>() != null) {
                BulBullobj.GetComponent<FollowCBullet>().SetDir(FollowC.self.shootTargetPos);
            }
        }
        SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
    }
}
