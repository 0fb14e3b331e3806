/*
 * Enemy that comes on in Walk with its body hidden and invincible. Each reuse resets this, and the
 * Enter state later shows the body and lifts invincibility when it ends.
 */
using UnityEngine;

public class Monster6 : Enemy {

    [System.NonSerialized]
    public float lastAttackTime = 0;
    public GameObject body;

    [System.NonSerialized]
    public bool isEnter;

    public GameObject entereffect;
    public GameObject dasheffect;
    public GameObject yidongeffect;
	
	protected override void SubOnEnable () {
        BeInvincible = true;
        isEnter = false;
	    lastAttackTime = 0;

	    if (body)
	    {
	        body.SetActive(false);
	    }
	}
	
    public override void SetComeState()
    {
        myAnimator.Play("Walk", -1, 0f);
        curStateType = StateEnum.Walk;
    }

}
