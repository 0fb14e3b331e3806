/*
 * Moves a bullet forward each frame and deactivates it once Tool.CheckInCamera fails for the x
 * distance to the camera recorded at enable. On touching an Enemy or FlyEnemy it damages any
 * Biont, recycles itself and spawns deathTF at its position.
 */
using UnityEngine;

public class FlySkillBullet : MonoBehaviour {

    public float moveSpeed;
    public int attackDamage;
    public HurtType hurtt;
    public GameObject deathTF;
    Transform myTF;
    float distanceCamera;

    void Awake () {
        myTF = transform;
    }

    void OnEnable () {
        distanceCamera = Mathf.Abs (myTF.position.x - Camera.main.transform.position.x);
    }

    void Update () {
        if (!Tool.CheckInCamera (myTF, distanceCamera)) {
            gameObject.SetActive (false);
            return;
        }
        myTF.Translate (myTF.forward.normalized * moveSpeed * Tool.deltaTime);
    }
    void OnTriggerEnter (Collider other) {

        if (!Tool.CheckInCamera (myTF,distanceCamera))
            return;
        if (other.CompareTag ("Enemy") || other.CompareTag ("FlyEnemy")) {
            Biont bioTemp = other.gameObject.GetComponent<Biont> ();
            if (bioTemp != null) {
                // NON is overwritten with Red on this instance and stays Red for later hits.
                if (hurtt == HurtType.NON)
                    hurtt = HurtType.Red;
                bioTemp.SetReceiveAttack (attackDamage, Vector3.zero, false, hurtt, 0f, false);
            }
            Pool.SetRecycleOrDestroy (this.gameObject);
            gameObject.SetActive (false);
            Data.self.objectPool.SetSpawn (deathTF, myTF.position, Quaternion.identity);
        }

    }

}
