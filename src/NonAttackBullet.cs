/*
 * Moves a harmless projectile forward each frame; when it touches the scene layer, it spawns
 * DestroyObj, plays DeadAudioClip and returns itself to the pool.
 */
using UnityEngine;

public class NonAttackBullet : MonoBehaviour {
    public AudioClip DeadAudioClip;
    private Transform thisTF;

    public GameObject DestroyObj;

    public float MoveSpeed;

    void Awake () {
        thisTF = transform;
    }

    void Update () {
        // A won game recycles the bullet, though the translate below still runs in this frame.
        if (Data.self.isGameWin) {
            Pool.SetRecycleOrDestroy (this.gameObject);
        }
        transform.Translate (Vector3.forward * MoveSpeed * Tool.deltaTime);
    }
    void OnTriggerEnter (Collider other) {
        if (other.gameObject.layer == Data.self.sceneLayer) {
            Data.self.objectPool.SetSpawn (DestroyObj, thisTF.position, Quaternion.identity);
            SoundEffectMgr.self.SetPlayEffectAC (DeadAudioClip);
            Pool.SetRecycleOrDestroy (this.gameObject);
        }
    }
}
