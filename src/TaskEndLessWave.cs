/*
 * Shows the endless wave number as sprite digits, and hides itself once its animator's current
 * state has played to the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskEndLessWave : MonoBehaviour {
    public SpriteNumber endLessWaveNum;

    public Animator myAnimator;

    void Update()
    {
        if(myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            gameObject.SetActive(false);
        }
    }


    public void SetShowEndLessWave(int num)
    {
        endLessWaveNum.setNumber(num);
        gameObject.SetActive(true);
    }
}
