/*
 * A special enemy whose updates run only in the Attack clip that matches its attack index.
 */
using UnityEngine;
public class EyeEnemy : SpecialEnemy
{
    public NormalSkill[] attacks;
    public override bool GetIsCanUpdate()
    {
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }
}
