/*
 * Three CameraMoveType values and three CameraPos axis selectors, each numbered from 0.
 */
using UnityEngine;

public enum CameraMoveType
{
    坦克界面,
    飞机界面,
    升级界面,
}

public enum CameraPos
{
    X,
    Y,
    Z,
}
