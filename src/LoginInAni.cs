/*
 * Controls the seven-day login panel's claim buttons. All three buttons start hidden. ShowBtnAni,
 * called once the panel's intro animation ends, chooses between the claim button and the
 * already-claimed button. It then reveals the VIP button a quarter second later if the manager
 * flag allows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginInAni : MonoBehaviour
{
    public Transform btnReward;
    public Transform btnGetAlready;
    public Transform btnVip;
    private void Awake()
    {
        hideTransform();
    }
    public void hideTransform()
    {
        if (btnReward != null) btnReward.gameObject.SetActive(false);
        if (btnVip != null) btnVip.gameObject.SetActive(false);
        if (btnGetAlready != null) btnGetAlready.gameObject.SetActive(false);
    }

    public void ShowBtnAni()
    {
        // This is the same claimed-already test as PanelSevenLogin.BtnReward: either all seven
        // rewards are taken, or one was taken on today's day of year, where a count of 0 means
        // nothing is claimed yet.
        if (PanelSevenLogin.saveGetLoginRewardNum >= 7 || (PanelSevenLogin.saveGetLoginRewardDay == DateTime.Now.DayOfYear && PanelSevenLogin.saveGetLoginRewardNum != 0))
        {
            btnReward.gameObject.SetActive(false);
            btnGetAlready.gameObject.SetActive(true);
        }
        else
        {
            btnReward.gameObject.SetActive(true);
            btnGetAlready.gameObject.SetActive(false);
        }
        // VIP buyers never see the plain claim button; they claim through the VIP button instead.
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            btnReward.gameObject.SetActive(false);
        }
        StartCoroutine(showBtn1());
    }
    IEnumerator showBtn1()
    {
        yield return new WaitForSeconds(0.25f);
        if (AldeniaManager.GetInstance.beShowVipGet)
        {
            btnVip.gameObject.SetActive(true);
        }
    }
}
