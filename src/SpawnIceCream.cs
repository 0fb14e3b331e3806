/*
 * One-shot spawner: each enable spawns the bomfar projectile, links it to monsterFox, hides that
 * enemy's held iceCream and turns itself off.
 */
using UnityEngine;

public class SpawnIceCream : MonoBehaviour {

    public GameObject iceCream;

    public Monster5 monsterFox;

	void OnEnable () {

        GameObject go = Data.self.objectPool.SetSpawn(iceCream, transform.position, Quaternion.identity);
        go.GetComponent<bomfar>().monsterFox = monsterFox;

        monsterFox.iceCream.SetActive(false);
        gameObject.SetActive(false);
	}
}
