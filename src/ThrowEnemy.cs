/*
 * Spawn entry: an enemy prefab, the delay before the next enemy, and its move paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ThrowEnemy
{
	public GameObject nomalEnemy;//小怪
	[Tooltip("下个小怪出现时间")]
	public float ThrowNextTime;
	public List<AddMovePath> addMovePaths;
}
