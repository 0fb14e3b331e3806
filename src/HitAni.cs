/*
 * Shows a combo hit animation. showHitAni picks a sprite from the HitAniType's integer value and
 * activates the object, ignoring calls while an animation is still playing. Update deactivates the
 * object and clears the flag once layer 0 finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAni : MonoBehaviour
{

    public Transform ani;
    public Animator myAnimator;
    public Image aniImg;
    public Sprite[] aniImgs;

    bool beShowAni;//判断动画是否播放完毕
    AnimatorStateInfo curAnimatorStateInfo; //当前状态
    void Start()
    {

    }

    void Update()
    {
        checkTaskTip();
    }

    void checkTaskTip()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAnimatorStateInfo.normalizedTime >= 1.0f)
        {
            beShowAni = false;
            gameObject.SetActive(false);
        }
    }

    public void showHitAni(HitAniType type)
    {
        if(beShowAni)
        {
            return;
        }
        beShowAni = true;
        // The enum value is used as an index into aniImgs, so aniImgs needs one entry per
        // HitAniType value.
        int n = (int)(type);
        aniImg.sprite = aniImgs[n];
        gameObject.SetActive(true);
    }
}
