/*
 * Breakable prop. maxHP is reduced in place by each attack, and the first time it reaches zero or
 * below, the body gets an explosion force from the hit point with an upward modifier of 0.8.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {

    public int maxHP;
    public float force;//爆炸力

    Rigidbody thisRigidbody;
    [System.NonSerialized]
    public bool isDead;

	// Use this for initialization
	void Awake () {
        thisRigidbody = GetComponent<Rigidbody>();
        isDead = false;
	}

    /// <summary>
    /// 接受攻击
    /// </summary>
    public void ReceiveAttack(int attack, Vector3 explosionPosition)
    {
        if (isDead) return;
        maxHP -= attack;
        if (maxHP <= 0)
        {
            Debug.Log("没血了");
            isDead = true;
            thisRigidbody.AddExplosionForce(force, explosionPosition,0, 0.8f);
        }
    }
}
