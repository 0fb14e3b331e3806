/*
 * 贝塞尔路径 aliases 曲线, so both are 0 and 直线 is 1.
 */
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public enum WalkPathType
{
    曲线,
    贝塞尔路径 = 曲线,
    直线
}
