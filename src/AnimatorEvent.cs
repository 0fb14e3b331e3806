using UnityEngine;

/// <summary>
/// A child object that starts hidden. SetInit on state enter shows it and rewinds it; UpdateAnima, called every
/// frame with the state's info, fires each AnimaPointEffect once the clip passes its aniTime (ascending order).
/// </summary>
public class AnimatorEvent : MonoBehaviour
{
    public AnimaPointEffect[] pointEffects = new AnimaPointEffect[0];

    int pointEffI = 0;

    /// <summary>
    /// 进入动画状态时初始化
    /// </summary>
    public void SetInit()
    {
        gameObject.SetActive(true);
        pointEffI = 0;
        for (int i = 0; i < pointEffects.Length; i++)
        {
            if (pointEffects[i].effectObj != null && !pointEffects[i].beCreatObj)
            {
                pointEffects[i].effectObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 按动画进度播放效果
    /// </summary>
    public void UpdateAnima(AnimatorStateInfo stateInfo)
    {
        while (pointEffI < pointEffects.Length && stateInfo.normalizedTime >= pointEffects[pointEffI].aniTime)
        {
            if (pointEffects[pointEffI].effectObj)
            {
                pointEffects[pointEffI].SetAnimaPoint();
            }
            pointEffI++;
        }
    }
}
