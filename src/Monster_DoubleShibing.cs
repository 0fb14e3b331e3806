/*
 * Enemy with an otherShiBing object array; its SubAwake only calls the base version.
 */
using UnityEngine;

public class Monster_DoubleShibing : Enemy
{
    public GameObject[] otherShiBing;

    protected override void SubAwake()
    {
        base.SubAwake();
    }

}
