/*
 * Enemy projectile that plays its flight sound and aims once, when enabled, at the pet (FollowC)
 * or else the player. Each frame it raycasts over that frame's travel and then moves forward. On a
 * player-layer hit it spawns the explosion, plays its sound, damages the Biont and returns itself
 * to the pool.
 */
using UnityEngine;

public class Monster8Bullet : MonoBehaviour
{

    private float curang;

    public float attackspeed;

    private Biont obj;

    private Vector3 targetDir;
    public int attackhurtval;

    public bool isnorattRed;

    public int attacksadd;

    public HurtType attacktype;

    public AudioClip flyAC;
    public AudioClip bomAC;
    public GameObject bom;

    void OnEnable()
    {
    		SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        if (FollowC.self)
            obj = FollowC.self;
        else if (Player.self)
            obj = Player.self;

        if (!obj)
            return;

        targetDir = obj.transform.position - transform.position;

        // Vector3.Angle gives 0 to 180 degrees from -Z, negated when the target is lower. Only the
        // X rotation is set, so aiming stays in the Y-Z plane. Example: a target straight along -Z
        // gives 0 and a rotation of 180, which turns local forward to -Z.
        curang = Vector3.Angle(targetDir, new Vector3(0, 0, -1));
        if (obj.transform.position.y - transform.position.y < 0)
            curang = -curang;

        transform.localEulerAngles = new Vector3(180 + curang, 0, 0);
    }

    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, attackspeed * Tool.deltaTime))
        {
            var hittf = hit.transform;
            if (hittf.gameObject.layer == Data.self.playerLayer)
            {
                if (bom)
                {
									Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity, null, true);
									SoundEffectMgr.self.SetPlayEffectAC(bomAC);
                }
                if (hittf.gameObject.GetComponent<Biont>() != null)
                {
                    // Damage grows with the chapter level: attackhurtval 10 and attacksadd 2 at
                    // level 3 deal 16.
                    hittf.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }
    private void OnDisable()
    {
    }
		private void OnCollisionEnter(Collision collision)
		{
		}
}
