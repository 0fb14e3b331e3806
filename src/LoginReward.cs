/*
 * Renders the seven-day reward grid. On every enable it fills the amount texts from the panel's
 * normalRewardDatas, marks the current day's cell, and picks first-cycle or later-cycle art for
 * day seven. showLogin sets check marks and shading from the claimed count. ShowGetReward moves
 * the highlight overlays onto a claimed cell and runs the caller's callback 1.5 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoginReward : MonoBehaviour
{
    public PanelSevenLogin panelSevelLogin;

    public Transform selectGetTF;
    public Transform getGouTF;
    public Transform[] loginsTF;
    public Transform[] daysTF;
    public Transform[] gousTF;
    public Text[] rewardNumsTX;

    public Transform sevenDayLogin_first;
    public Transform sevenDayLogin;
    
    Action rewardaction;
    private void OnEnable()
    {
        showRewardDatas();
    }
    void showRewardDatas()
    {
        selectGetTF.gameObject.SetActive(false);
        getGouTF.gameObject.SetActive(false);
        for (int i = 0; i < rewardNumsTX.Length; i++)
        {
            if (rewardNumsTX[i] == null)
                continue;

            // Text slot i reads normalRewardDatas[i], so the panel's reward array must be at least
            // as long as rewardNumsTX.
            int rewardnum = panelSevelLogin.normalRewardDatas[i].rewardNums;
            string rewardname = LItemManager.Instance.GetItem((int)panelSevelLogin.normalRewardDatas[i].rewardType).name;

            rewardNumsTX[i].text = rewardnum + rewardname;
        }
        for (int i = 0; i < daysTF.Length; i++)
        {
            if (daysTF[i] == null)
                continue;
            // curRewardDayNum is 1-based, and a value of 0 is treated as day 1. For example,
            // curRewardDayNum 3 marks cell index 2. Child 1 of each cell is the normal look and
            // child 2 the current-day look.
            if(i == PanelSevenLogin.curRewardDayNum - 1 || (i == 0 && PanelSevenLogin.curRewardDayNum == 0))
            {
                daysTF[i].GetChild(1).gameObject.SetActive(false);
                daysTF[i].GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                daysTF[i].GetChild(1).gameObject.SetActive(true);
                daysTF[i].GetChild(2).gameObject.SetActive(false);
            }
        }
        // Until the first full cycle has rolled over, day seven shows the first-cycle art; in that
        // cycle PanelSevenLogin grants a tank on day seven.
        if (!PanelSevenLogin.beGetFirstSevenDay)
        {
            sevenDayLogin.gameObject.SetActive(false);
            sevenDayLogin_first.gameObject.SetActive(true);
        }
        else
        {
            sevenDayLogin.gameObject.SetActive(true);
            sevenDayLogin_first.gameObject.SetActive(false);
        }
    }
    //显示不同天数对勾
    public void showLogin(int index)
    {
        // index is the number of claimed days; for example, index 3 checks cells 0 to 2 and clears
        // the rest.
        for (int i = 0; i < gousTF.Length; i++)
        {
            if (i < index)
            {
                gousTF[i].gameObject.SetActive(true);
            } else
            {
                gousTF[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < loginsTF.Length; i++)
        {
            // Days before the current one are shaded. The current day is shaded only when the last
            // claim was made today. This loop only shades cells and never unshades them.
            if (i < PanelSevenLogin.curRewardDayNum - 1)
            {
                UiMgr.self.setShadowColor(loginsTF[i], true);
            }

            if (i == PanelSevenLogin.curRewardDayNum - 1)
            {
                if (PanelSevenLogin.saveGetLoginRewardDay != DateTime.Now.DayOfYear)
                    continue;
                UiMgr.self.setShadowColor(loginsTF[i], true);
            }
            
        }
    }
    //正在领取某天的
    public void ShowGetReward(Action action ,int index)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Login_Get);

        // index is the 0-based cell of the day just claimed. Its static check is hidden while the
        // selection and check overlays move onto its x and y, keeping their own z.
        gousTF[index].gameObject.SetActive(false);
        selectGetTF.gameObject.SetActive(true);
        getGouTF.gameObject.SetActive(true);
        selectGetTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y, selectGetTF.position.z);
        getGouTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y, getGouTF.position.z);

        // The callback is held in a field that is read when the delay ends, so a later call
        // replaces what an earlier pending delay will run.
        rewardaction = action;
        StartCoroutine(showDelay());
    }
    IEnumerator showDelay()
    {
        yield return new WaitForSeconds(1.5f);
        if (rewardaction != null)
        {
            rewardaction();
        }
    }
}
