/*
 * Adds no members to Enemy, so all its behaviour comes from the base class.
 */
using UnityEngine;

public class Monster_JuQiZiShiBing : Enemy
{

}
