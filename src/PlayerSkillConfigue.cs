/*
 * Data holder for a skill's cost, cooldown and type, plus per-entry damage, stun and shield lists.
 */
using System.Collections.Generic;
public class PlayerSkillConfigue
{
    public int costAngle;
    public float skillCD;
    public int playerSkillType;

    public List<int> Damage = new List<int>();
    public List<float> StunTm =new List<float>();
    public List<int> ShieldTm =new List<int>();
    public List<int> ShieldReceiveDamage = new List<int>();
}
