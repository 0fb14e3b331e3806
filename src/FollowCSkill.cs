/*
 * Enabling this object spawns the bullet prefab from the pool at skillpoint and then turns the
 * object off, so each activation fires at most one special bullet.
 */
using UnityEngine;
using UnityEngine.Events;

public class FollowCSkill : MonoBehaviour {
    [CNName("特殊子弹")]
    public GameObject bullet;
    [CNName("生成子弹点")]
    public Transform skillpoint;
    void OnEnable() {

        if(bullet!=null){
            GameObject tempObj = Data.self.objectPool.SetSpawn(bullet, skillpoint.position, Quaternion.identity, null, true);
            if (tempObj) {
                tempObj.SetActive(true);
            }
        }
        gameObject.SetActive(false);
    }
}
