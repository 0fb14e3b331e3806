/*
 * Shows the approaching-wave banner, and hides itself once the animator's current state finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskTip : MonoBehaviour
{

    public Transform waveNear;

    public Animator myAnimator;


    public RawImage waveImg;//波数的标志
    public SpriteNumber waveNums;
    public Texture[] waveType;

    AnimatorStateInfo curAnimatorStateInfo;

    void Update()
    {
        checkTaskTip();
    }

    private void checkTaskTip()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAnimatorStateInfo.normalizedTime >= 1.0f)
        {
            gameObject.SetActive(false);
        }
    }


    #region 方法
    public void showTaskTip(int wavenums, int maxwave)
    {
        waveNear.gameObject.SetActive(true);
        // On the last wave, the final-wave texture replaces the number. Any other wave shows its
        // number with the regular texture.
        if (wavenums == maxwave)
        {
            waveImg.texture = waveType[1];
            waveNums.gameObject.SetActive(false);
        }
        else
        {
            waveNums.setNumber(wavenums);
            waveNums.gameObject.SetActive(true);
            waveImg.texture = waveType[0];
        }

        gameObject.SetActive(true);
    }
    #endregion

}
