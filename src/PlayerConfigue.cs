/*
 * Data holder for player tuning values, with per-entry Hp and Damage lists.
 */
using System.Collections.Generic;
public class PlayerConfigue
{
    public int MaxAngle;
    public int AngleAddWithCombo;
    public float MinDistanceOfTank;
    public List<int> Hp = new List<int>();
    public List<int> Damage = new List<int>();
}
