/*
 * Charging enemy that enters straight into Dash and holds the effect shown when it roars.
 */
using UnityEngine;

public class Monster3 :Enemy{

    public Transform roraeffect;

    public override void SetComeState()
    {
        myAnimator.Play("Dash", -1, 0f);
        curStateType = StateEnum.Dash;
    }
}
