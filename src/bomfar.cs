/*
 * Projectile thrown by Monster5. On enable it picks a landing point on the ground below, shifted
 * to the player's z, and flies there along an arc in a coroutine. Touching the player damages them
 * and makes monsterFox laugh. Touching either the player or the scene spawns the blast and
 * recycles the object.
 */
using UnityEngine;
using System.Collections;

public class bomfar : MonoBehaviour {

    public GameObject bomeffect;
    private Transform MyTF;
    private Vector3 tarPos;
    public float MoveSpeed;
    public int attackhurtval;
    public int attacksadd;
    private float DistanceToTarget;
    public HurtType attacktype;
	public AudioClip bomAC;
	public AudioClip flyAC;
    [System.NonSerialized]
    public Monster5 monsterFox;
	
	private bool isMove = true;

	void Awake () {
        MyTF = transform;
	}
	
	void OnEnable () {
		SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        tarPos = MyTF.position;
        RaycastHit hitinfo;
        // Looks for ground up to 300 units below on the scene layers; with no ground, the target
        // goes 20 units lower.
        if (Physics.Raycast(MyTF.position, -Vector3.up, out hitinfo, 300f, Data.self.sceneLayerMask))
        {
            tarPos.y = hitinfo.point.y;
        } else
        {
            tarPos.y -= 20f;
        }


        Player pl = Player.self;
        if (pl && !pl.isDead)
        {
            tarPos.z = pl.transform.position.z;
        }

        isMove = true;
        // Starting distance, used by Shoot to scale the pitch.
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
        StartCoroutine(Shoot());
	}
	
    IEnumerator Shoot()
    {
        while (isMove)
        {
            // GradullayAngleTowards target
            Vector3 targetPos = tarPos;
            MyTF.LookAt(targetPos);
            // Each frame it aims at the target and then pitches up by 45 degrees times the share
            // of distance left, capped at 42, which bends the path into an arc. E.g. at the start
            // the nose is 42 degrees up, and halfway there it is 22.5 degrees up.
            float angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45;
            MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);

            // calculate remaining distance
            float currentDist = Vector3.Distance(MyTF.position, tarPos);
            // The step is capped at the remaining distance, and the loop ends after the step taken
            // once within 0.5 units.
            if (currentDist < 0.5f)
            {
                isMove = false;
            }

            // Move
            MyTF.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, currentDist));
            
            yield return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.sceneLayer)
        {
            if (other.gameObject.layer == Data.self.playerLayer)
            {
                Biont bt = other.gameObject.GetComponent<Biont>();
                if (bt)
                {
                    // Damage grows with chapter level; e.g. attackhurtval 10 and attacksadd 2 give
                    // 16 at level 3.
                    bt.SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }
                if (monsterFox)
                    monsterFox.SetLaugh();
            }
            if (bomeffect)
            {
                Data.self.objectPool.SetSpawn(bomeffect, MyTF.position, Quaternion.identity);
				SoundEffectMgr.self.SetPlayEffectAC(bomAC);
            }
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }

    void OnDisable()
    {
        // Cleared so a reused projectile can't trigger a previous monster's laugh; SpawnIceCream
        // assigns it again after each spawn.
        monsterFox = null;
    }
}
