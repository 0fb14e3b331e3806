/*
 * Deactivates its object once the current layer-0 state of myAnimator reaches normalizedTime 1.
 */
using UnityEngine;

public class AnimatorHide : MonoBehaviour {

    public Animator myAnimator;



	void Update () 
    {
        if (myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            this.gameObject.SetActive(false);
        }
	}
}
