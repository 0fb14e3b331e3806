/*
 * Serializable move step: a displacement vector and the time value that goes with it.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveEvent
{
	public Vector3 distanceMoveV3;
	public float moveTM;
}
