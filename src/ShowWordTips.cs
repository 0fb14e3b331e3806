/*
 * Shows a floating text tip: ShowWordTip moves the element down 100 units from its current
 * position, sets the text and callback, and starts wordAni, which tweens it up 400 units over one
 * second, fades the CanvasGroup to zero, waits 0.3 seconds, hides it and runs the callback.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class ShowWordTips : MonoBehaviour
{
    public RectTransform thisTF;
    public Text wordTip;
    Action endAction;

    public void ShowWordTip (string tip, Action action)
    {
        gameObject.SetActive(true);
        thisTF.anchoredPosition3D = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y - 100, thisTF.anchoredPosition3D.z);
        wordTip.text = tip;
        endAction = action;
        transform.GetComponent<CanvasGroup>().alpha = 1;
        StartCoroutine(wordAni());
    }

    IEnumerator wordAni() // 对话动画
    {
        //移动
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D + new Vector3(0, 400, 0), 1, false);
        yield return StartCoroutine(Data.self.GameDelayTime(1));
        transform.GetComponent<CanvasGroup>().alpha = 1;

        while (transform.GetComponent<CanvasGroup>().alpha > 0)
        {
            // 0.05 per frame takes about 20 frames to fade from 1 to 0.
            transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            yield return null;
        }

        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        thisTF.gameObject.SetActive(false);
        if (endAction != null)
        {
            endAction();
        }
    }
}
