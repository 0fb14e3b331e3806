/// <summary>
/// How DoAnimator shows its animator.
/// </summary>
public enum AnimatorShowType
{
    ALWAYS_Show,        //一直显示
    INTERVAL_APPEAR,    //间隔显示(开关物体)
    INTERVAL_PLAY,      //间隔播放(开关Animator)
}
