/*
 * Spawns a boss projectile from the shared object pool after a delay: type 1 places the gas object
 * at firePoint1, and type 2 places a random entry of bullets at firePoint2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossShoeAttack : MonoBehaviour {

    public GameObject[] bullets;

    public GameObject gas;

    public Transform firePoint1;
    public Transform firePoint2;

    public void StartAttack (int type,float delay) {
        StartCoroutine(StartAttackCor (type,delay));
    }

    IEnumerator StartAttackCor (int type, float delay) {
        yield return new WaitForSeconds (delay);
        // Any other type value spawns nothing.
        if (type == 1) {
            Data.self.objectPool.SetSpawn (gas, firePoint1.position, Quaternion.identity);
        } else if (type == 2) {
            Data.self.objectPool.SetSpawn (bullets[Random.Range (0, bullets.Length)], firePoint2.position, Quaternion.identity);
        }
    }
}
