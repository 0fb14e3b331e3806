/*
 * A trigger volume that sets its spawner's detection radius at start and activates that spawner's
 * enemies when a Player on the player layer first enters it.
 */
using UnityEngine;

public class ActiveEnemy : MonoBehaviour {

	public SceneEnemyCreat enemyCreate;
	private bool isTriggle=false;

	void Start () {
		enemyCreate.SetDetectionRadius ();
	}

	void OnTriggerEnter(Collider other){
		if (isTriggle) {
			return;
		}
		if (other.gameObject.layer == Data.self.playerLayer) {
			if(other.gameObject.GetComponent<Player>()!=null)
			{
				WDebug.WLog("触发怪物激活碰撞框激活怪物");
				enemyCreate.ActiveEnemies ();
				// Setting the flag makes activation one-shot; any later entry returns at the top
				// of the method.
				isTriggle=true;
			}
		}
	}
}
