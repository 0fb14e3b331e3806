/*
 * Enemy projectile aimed once on enable at the pet or else the player, then moved forward each
 * frame. Before each move, a raycast covering that frame's distance checks for a player-layer hit.
 * On a hit the bullet spawns its explosion, damages the Biont and goes back to the pool, without
 * playing a sound.
 */
using UnityEngine;

public class Monster9Bullet : MonoBehaviour
{

    private float curang;

    public float attackspeed;

    private Biont obj;

    private Vector3 targetDir;
    public int attackhurtval;

    public bool isnorattRed;

    public int attacksadd;

    public HurtType attacktype;

    public GameObject bom;

    void OnEnable()
    {
        if (FollowC.self)
            obj = FollowC.self;
        else if (Player.self)
            obj = Player.self;

        if (!obj)
            return;

        targetDir = obj.transform.position - transform.position;

        // Example: a target level with the bullet along -Z gives an angle of 0 and an X rotation
        // of 180, so the bullet flies toward -Z. A lower target flips the angle's sign.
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
                }
                if (hittf.gameObject.GetComponent<Biont>() != null)
                {
                    // Example: attackhurtval 5 and attacksadd 1 at chapter level 4 deal 9 damage.
                    hittf.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }
    private void onDisable()
    {
    }
		private void OnCollisionEnter(Collision collision)
		{
		}
}
