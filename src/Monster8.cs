/*
 * Adds no members to SkyEnemy, so all its behaviour comes from the base class.
 */
using UnityEngine;
public class Monster8 : SkyEnemy
{

}
