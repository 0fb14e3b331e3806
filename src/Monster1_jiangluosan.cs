/*
 * Descending enemy that arrives through the Born state, holding the jiangluosan object, sink speed
 * and fall effect that the descent states use.
 */
using UnityEngine;

public class Monster1_jiangluosan : Enemy {

    public Transform jiangluosan;
    public float movedownSpeed;
    public GameObject fallDownEffect;
    
    public override void SetComeState()
    {
        myAnimator.Play("Born", -1, 0f);
        curStateType = StateEnum.Born;
    }

}
