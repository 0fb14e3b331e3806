/*
 * On enable, activates entry 0 if FollowC.self exists and is not dead, otherwise entry 1; on
 * disable, deactivates every entry.
 */
using UnityEngine;

public class BossSetSkyOrGroundAttack : MonoBehaviour {

    public Transform[] SkyOrGroundAttack;

    void OnEnable () {
        if (FollowC.self && !FollowC.self.isDead) {
            SkyOrGroundAttack[0].gameObject.SetActive (true);
        } else {
            SkyOrGroundAttack[1].gameObject.SetActive (true);
        }
    }

    void OnDisable () {
        for (int i = 0; i < SkyOrGroundAttack.Length; i++) {
            SkyOrGroundAttack[i].gameObject.SetActive (false);
        }
    }

}
