/*
 * Marks this sky enemy so facing is mirrored by rotation, not scale.
 */
using UnityEngine;

public class Monster7 : SkyEnemy
{
    protected override void SubAwake()
    {
        isMonster7 = true;
    }
}
