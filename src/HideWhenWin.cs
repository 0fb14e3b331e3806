/*
 * Recycles or destroys its object through Pool once the game is won.
 */
using UnityEngine;

public class HideWhenWin : MonoBehaviour
{
    void Update()
    {
        if (Data.self.isGameWin)
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }

    }
}
