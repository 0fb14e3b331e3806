/*
 * Groups MonsterFlag enemies. Each main flag monster takes a new group number on enable and
 * registers under it, and followers enabled afterwards take the current number and look up that
 * monster as captain. Followers stay invincible and can't be bubbled or pulled in until the
 * captain is dissolved, which the captain sets when targeted that way or disabled.
 */
using UnityEngine;

public class MonsterFlag : Enemy {

    public bool isMainFlgMonster;

    [System.NonSerialized]
    public MonsterFlag captain;

    private int curFlagNum;
    
    public bool isDissolve;
    
    protected override void SubOnEnable()
    {
        isDissolve = false;
        if (isMainFlgMonster)
        {
            // Followers read Data.self.curFlagNum, so they must be enabled after their main
            // monster to join its group.
            Data.self.curFlagNum ++;
            curFlagNum = Data.self.curFlagNum;
            Data.self.setFlagMonster(curFlagNum, this);
        } else
        {
            curFlagNum = Data.self.curFlagNum;
            BeInvincible = true;
            
            captain = Data.self.getFlagMonster(curFlagNum);

        }
        base.SubOnEnable();
    }

    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Replaces the base hurt handling: any hurt type only turns the enemy red.
        SetTurnRed();
    }

    public override bool GetIsCanBeAdsorption (Tornado tornado) {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        } else if (!captain.isDissolve)
        {
            return false;
        }
        return base.GetIsCanBeAdsorption(tornado);
    }

    public override bool CreateBubble()
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        } else if (!captain.isDissolve)
        {
            return false;
        }
        
        return base.CreateBubble();
    }

    protected override void SubDisable()
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        }
    }
}
