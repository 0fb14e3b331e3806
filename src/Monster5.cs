/*
 * Enemy that holds iceCream. SetLaugh, called when a thrown bomfar hits the player, switches it to
 * Laugh.
 */
using UnityEngine;

public class Monster5 : Enemy {


    public GameObject iceCream;

    public void SetLaugh()
    {
        // No laugh while in any of these up, fly-away, down, adsorption or bubble states, or while
        // invincible.
        if (
            curStateType == StateEnum.Up || 
            curStateType == StateEnum.FlyAway || 
            curStateType == StateEnum.Down || 
            curStateType == StateEnum.Adsorption || 
            curStateType == StateEnum.BubbleControl || 
            curStateType == StateEnum.BubbleDown || 
            BeInvincible
        )
        {
            return;
        }
        else
        {
            SetState(StateEnum.Laugh);
        }
           
    }
}
