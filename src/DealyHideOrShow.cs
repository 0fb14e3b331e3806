/*
 * Makes ControlObj blink in rounds using two coroutines that start each other. DelayHide keeps it
 * shown for showTm, and DelayShow keeps it hidden for curTm. After ShowNum hidden waits, the next
 * hidden wait becomes ShowDelayTm, giving a longer gap between rounds. With beIgnoreTime the waits
 * go through Data.self.GameDelayTime instead of WaitForSeconds.
 */
using UnityEngine;
using System.Collections;

public class DealyHideOrShow : MonoBehaviour 
{
    [CNName("控制对象", false)]
    public GameObject ControlObj = null;
    [CNName("显示时间", false)]
    public float showTm = 0;//完全显示的时间
    [CNName("每次隐藏时间", false)]
    public float hideTm = 0;//隐藏显示的时间
    [CNName("每轮显示次数", false)]
    public int ShowNum = 0;//显示的次数
    [CNName("每轮隐藏间隔时间", false)]
    public float ShowDelayTm = 0;//轮之间的隐藏时间

    public bool beIgnoreTime = false;

    int curT = 0;
    float curTm = 0;

    void OnEnable()
    {
        curT = 0;
        // Example with ShowNum 3, hideTm 0.2 and ShowDelayTm 1: the hidden waits run 0.2, 0.2,
        // 0.2, then 1, 0.2, 0.2, then 1 again.
        curTm = hideTm;
        // Starts in the phase that matches ControlObj's current visibility.
        if (ControlObj != null && ControlObj.activeSelf)
        {
            StartCoroutine(DelayHide());
        }
        else
        {
            StartCoroutine(DelayShow());
        }
    }
	
    /// <summary>
    /// 隐藏时间
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayHide()
    {

        if (beIgnoreTime)
        {
            yield return StartCoroutine(Data.self.GameDelayTime(showTm));
        }
        else
        {
            yield return new WaitForSeconds(showTm);
        }

        if (ControlObj != null)
        {
            ControlObj.SetActive(false);
        }

        StartCoroutine(DelayShow());
    }

    /// <summary>
    /// 显示时间
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayShow()
    {

        if (beIgnoreTime)
        {
            yield return StartCoroutine(Data.self.GameDelayTime(curTm));
        }
        else
        {
            yield return new WaitForSeconds(curTm);
        }
        curT++;

        // curT counts hidden waits in this round; reaching ShowNum selects the long gap for the
        // next hidden wait and starts a new count.
        if (curT >= ShowNum)
        {
            curTm = ShowDelayTm;
            curT = 0;
        }
        else 
        {
            curTm = hideTm;
        }

        if (ControlObj != null)
        {
            ControlObj.SetActive(true);

        }

        StartCoroutine(DelayHide());
    }
}
