using DG.Tweening;
using UnityEngine;

public class TestMonsterJump : MonoBehaviour
{
    /// <summary>
    /// 是否执行跳跃
    /// </summary>
    [CNName("是否执行跳跃")]
    public bool isJump;

    /// <summary>
    /// 跳跃路径
    /// </summary>
    [CNName("路径")]
    public WalkPathControl pathType;

    /// <summary>
    /// 跳跃怪的动画机
    /// </summary>
    public Animator ani;

    /// <summary>
    /// 动画器剪辑信息
    /// </summary>
    private AnimatorClipInfo clipInfo;

    void Start()
    {
        if (isJump)
        {
            DoPathJump();
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// 跳跃动画
    /// </summary>
    private void DoPathJump()
    {
        transform.DOPath(pathType.pointPath, 2f, PathType.CatmullRom, PathMode.Ignore, 10)
            .SetLookAt(0.1f);
    }

}
