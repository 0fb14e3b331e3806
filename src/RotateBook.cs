/*
 * Bundles a transform, a time value and a DOTween easing type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public struct RotateBook
{
    public Transform RbTF;
    public float RbTime;
    public Ease RnType;
}
