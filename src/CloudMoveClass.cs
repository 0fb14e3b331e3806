using System;
using UnityEngine;

/// <summary>
/// A class, not a struct: Cloud changes curSpeed through a reference taken from its list.
/// </summary>
[Serializable]
public class CloudMoveClass
{
    public GameObject cloudObj;
    [NonSerialized]
    public float curSpeed;          //当前速度(0表示从初始速度开始)
    public float originalSpeed;     //初始速度
    public float acceleration;      //加速度
    public int direction = 1;       //移动方向 1或-1
    public float fromPosInScreen;   //起点(屏幕视口x)
    public float toPosInScreen = 1; //终点(屏幕视口x)
}
