/*
 * A straight projectile that aims once on enable at FollowC.self, or else Player.self. isForEye
 * skips aiming and keeps the spawn rotation. Each frame it moves forward, hits only the player
 * layer, deals chapter-scaled damage and then recycles itself.
 */
using UnityEngine;

public class Monster7Bullet : MonoBehaviour
{

    private float curang;
    public float attackspeed;
    private Biont obj;												//目标
    private Vector3 targetDir = new Vector3();
    public int attackhurtval;
    public int attacksadd;											//攻击力从策划提供的数值直接取	
    public HurtType attacktype;
    public AudioClip flyAC;
    public bool isForEye;
  
    RaycastHit Hit = new RaycastHit();
    Transform HitTF;
    void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        if (isForEye)
            return;
        if (FollowC.self)
            obj = FollowC.self;
        else if (Player.self)
            obj = Player.self;
        if (!obj)
            return;
        targetDir = obj.transform.position - transform.position;
        // The pitch is the unsigned angle to -z, made negative when the target is below. The 180
        // offset turns forward to -z, so a target straight along -z gives 180.
        curang = Vector3.Angle(targetDir, new Vector3(0f, 0f, -1f));//获取目标与自己的夹角
        if (obj.transform.position.y - transform.position.y < 0) { curang = -curang; }//控制上下倾斜
        transform.localEulerAngles = new Vector3(180 + curang, 0, 0);
    }

    void Update()
    {
        // The ray is exactly this frame's travel length, so a hit is found before the bullet moves
        // past it. Hits on other layers are ignored, and the bullet keeps flying.
        if (Physics.Raycast(transform.position, transform.forward, out Hit, attackspeed * Tool.deltaTime))
        {
            HitTF = Hit.transform;
            if (HitTF.gameObject.layer == Data.self.playerLayer)
            {
                if (HitTF.gameObject.GetComponent<Biont>() != null)
                {
                    HitTF.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }

}
