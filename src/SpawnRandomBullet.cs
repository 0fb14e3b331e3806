/*
 * On each enable, spawns one randomly chosen bullet prefab at firePoint from the shared pool, then
 * disables itself so the next enable fires again.
 */
using UnityEngine;

public class SpawnRandomBullet : MonoBehaviour
{
    public GameObject[] bullets;
    public Transform firePoint;

    private void OnEnable()
    {
        Data.self.objectPool.SetSpawn(bullets[Random.Range(0, bullets.Length)], firePoint.position, Quaternion.identity);
        gameObject.SetActive(false);
    }
}
