/*
 * Fires a list of timed effects in order while one animator state plays, then hides its own
 * object. Each entry's aniTime is compared with the layer-0 normalizedTime of the state named
 * curAniName, and pointEffI advances by at most one entry per UpdateAnima call. UpdateAnima runs
 * from Update when beUpdateSelf is set; otherwise an outside caller drives it after SetAddAnima
 * has supplied the animator and state name. Enabling the object resets the index and hides the
 * pre-placed effect objects.
 */
using UnityEngine;

public class AddAnimaEffect : MonoBehaviour {

    public bool beUpdateSelf = false;//是否由其它物体调用或者自己有这种动画
    [KV.VisibilityWithBool("beUpdateSelf", true)]
    public Animator myAnimator = null;//在哪个动画器上播
    [KV.VisibilityWithBool("beUpdateSelf", true)]
    public string curAniName = null;//在哪个动画上播

    public AnimaPointEffect[] pointEffects = null;

    /// <summary>
    /// Index of the next entry to fire. Only this entry is compared, so entries fire in array order
    /// whatever their aniTime values.
    /// </summary>
    int pointEffI = 0;


    void OnEnable()
    {
        SetInitAnima();
        pointEffI = 0;
    }
    /// <summary>
    /// 设置初始状态
    /// </summary>
    public void SetInitAnima()
    {
        for (int i = 0; i < pointEffects.Length; i++)
        {
            // Only pre-placed objects are hidden; entries with beCreatObj set are left as they
            // are.
            if (pointEffects[i].effectObj != null && !pointEffects[i].beCreatObj)
            {
                pointEffects[i].effectObj.SetActive(false);
            }
        }
    }



    void Update()
    {
        if (beUpdateSelf)
        {
            UpdateAnima();
        }
    }

    public void UpdateAnima()
    {
        if (myAnimator == null)
        {
            return;
        }

        AnimatorStateInfo currAnimInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (currAnimInfo.IsName(curAniName))//有回调的，如果在这个动画上
        {
            // Example: with aniTime 0.3 and 0.6 and normalizedTime already at 0.7, one call fires
            // entry 0 and the next call fires entry 1.
            if(pointEffI < pointEffects.Length)
            if (currAnimInfo.normalizedTime >= pointEffects[pointEffI].aniTime)
            {
                if (pointEffects[pointEffI].effectObj)
                {
                    pointEffects[pointEffI].SetAnimaPoint();
                    pointEffI++;
                    if (pointEffI >= pointEffects.Length)
                    {
                        // After the last entry the object deactivates itself, so the next
                        // activation (for example from SetAddAnima) runs OnEnable and restarts the
                        // sequence.
                        this.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 动画效果调用
    /// </summary>
    public void SetAddAnima(Animator anima,string curStateName)
    {
        myAnimator = anima;
        curAniName = curStateName;
        this.gameObject.SetActive(true);
        pointEffI = 0;
    }
}
