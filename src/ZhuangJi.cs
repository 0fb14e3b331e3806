/*
 * Damage trigger that hits the player at most once per activation and then deactivates. The damage
 * is fixed at enable time, either from its own base plus a per-chapter-level increase or from the
 * parent Biont.
 */
using UnityEngine;

public class ZhuangJi : MonoBehaviour
{
	private bool isCollider = false;
    public HurtType attackType;
    public float debuffTm;

    public bool isSelfDamege;
    [KV.VisibilityWithBoolAttribute("isSelfDamege", true)]
    public int damageBase;
    [KV.VisibilityWithBoolAttribute("isSelfDamege", true)]
    public int damageAddWithLevel;

    private Biont biont;
    private int damage;
    public AudioClip attackAC;

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        isCollider = false;
        damage = 0;
        if (isSelfDamege)
        {
            // For example, damageBase 20, damageAddWithLevel 4 and chapter level 3 give 32.
            damage = damageBase + damageAddWithLevel * Data.self.GetChapterLv();
        }
        else
        {
            damage = biont.GetDamage();
        }
    }

    void OnTriggerEnter(Collider other)
	{
		// isCollider blocks any further hit until the next enable resets it.
		if (this.isCollider)
		{
			return;
		}
		if (other.gameObject.GetComponent<Player>() == null)
		{
			return;
		}
		this.isCollider = true;
        SoundEffectMgr.self.SetPlayEffectAC(attackAC);
        // The hit goes to Player.self rather than to the Player component found on the collider.
        Player.self.SetReceiveAttack(this.damage, Vector3.zero, false, attackType, debuffTm);
		gameObject.SetActive(false);
		return;
	}
}
