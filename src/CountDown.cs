/*
 * Three-second countdown before a boss fight, run on unscaled time so it advances while the game
 * is paused. A looping tween shrinks the label once per second, while a coroutine switches the
 * text to 2 and then 1 at each whole second after enable. At three seconds it hides itself,
 * unpauses and starts the background music.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss战前倒计时
/// </summary>
public class CountDown : MonoBehaviour
{
    public Transform CountDownText;
    private void OnEnable()
    {
        CountDownText.localScale = Vector3.one;
        CountDownText.GetComponent<Text>().text = "3";
        CountDownText.DOScale(Vector3.one * 0.1f, 1f).SetLoops(3, LoopType.Restart).SetUpdate(true);
        StartCoroutine(SetCountDown());
    }
    private IEnumerator SetCountDown()
    {
        float IntervalTime = Tool.unscaledTime;
        while (Tool.unscaledTime - IntervalTime < 1)
        {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "2";
        while (Tool.unscaledTime - IntervalTime >= 1 && Tool.unscaledTime - IntervalTime < 2)
        {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "1";
        while (Tool.unscaledTime - IntervalTime >= 2 && Tool.unscaledTime - IntervalTime < 3)
        {
            yield return null;
        }
        this.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        SoundEffectMgr.self.bgAS.Play();
    }
}
