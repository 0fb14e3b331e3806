/*
 * Data holder for a weapon's index, name, and per-entry damage and attack speed.
 */
using System.Collections.Generic;
public class WeaponConfigue
{
    public int weaponI;
    public string name;
    public List<int> Damage = new List<int>();
    public List<float> AttackSpeed = new List<float>();
}
