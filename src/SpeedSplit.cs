/*
 * Serializable split entry pairing a transform point and integer index with a speed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct SpeedSplit
{
    [CNName("分割点(代码自适应)", false)]
    public Transform splitPoint;
    [CNName("分割位置(策划填写)", false)]
    public int splitIndex;
    [CNName("分割速度(策划填值)", false)]
    public float splitSpeed;
}
