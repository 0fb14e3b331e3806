/*
 * Inspector data for repeated attacks: how many times to attack and the wait between repeats.
 */
using UnityEngine;
using System;
using KV;
using UTools;

[Serializable]
public class AttackConfig
{
	public float repeatInternal;//再次攻击间隔
	public int repeatTimes = 1;//攻击次数
}
