/*
 * Lets inspector flags animate the first book. Setting startRotate tweens its local rotation to
 * rotateAngle over rotateTime with rotateEase, and startRestore sets its world rotation back to
 * zero. Each flag clears itself in the same frame it fires.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class RotateBookControl : MonoBehaviour
{
    /// <summary>
    /// 所有书本(从上往下)
    /// </summary>
    [Header("旋转的书本")]
    public Transform[] rotateBooks;

    /// <summary>
    /// 开始旋转
    /// </summary>
    [CNName("开始旋转")] public bool startRotate;

    /// <summary>
    /// 开始还原
    /// </summary>
    [CNName("开始还原")] public bool startRestore;

    /// <summary>
    /// 旋转的角度
    /// </summary>
    [CNName("旋转角度")] public Vector3 rotateAngle = new Vector3(0, 0, 0f);

    /// <summary>
    /// 旋转的时间
    /// </summary>
    [CNName("旋转时间")] public float rotateTime = 0f;

    /// <summary>
    /// 旋转的方式
    /// </summary>
    [CNName("旋转方式")] public Ease rotateEase;

    private void Start()
    {
    }

    private void Update()
    {
        if (startRotate)
        {
            BookRotate();
            startRotate = false;
        }

        if (startRestore)
        {
            BookRestore();
            startRestore = false;
        }
    }

    /// <summary>
    /// 转动最上面的书本
    /// </summary>
    private void BookRotate()
    {
        // Only the first array entry is used, so the array must not be empty.
        rotateBooks[0].DOLocalRotate(rotateAngle, rotateTime).SetEase(rotateEase);
    }

    private void BookRestore()
    {
        rotateBooks[0].eulerAngles = Vector3.zero;
    }
}
