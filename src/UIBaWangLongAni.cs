/*
 * Receives animation callbacks that carry a role id, 0 or 1, and forwards them to either a UiRole
 * or a UIRoleOnOtherPanel. isOtherPanel decides which target is used, so only the matching field
 * needs to be assigned. Ids other than 0 and 1 do nothing in every handler.
 */
using UnityEngine;
using DG.Tweening;
using KV;

public class UIBaWangLongAni : MonoBehaviour
{
    
    [CNName("是否是其他界面")]
    public bool isOtherPanel;
    [VisibilityWithBool("isOtherPanel",false)]
    public UiRole uiRole;
    [VisibilityWithBool("isOtherPanel",true)]
    public UIRoleOnOtherPanel otherPanel;

    /// <summary>
    /// At the end of a transform into a form: id 0 hides the mech animator, and id 1 puts the
    /// dragon animation back into Move.
    /// </summary>
    public void OnTransfromLongEnd(int longID)
    {
        if (longID == 0)//霸王龙穿件变霸王龙
        {
            if (isOtherPanel)
            {
                otherPanel.jijiaAni.gameObject.SetActive(false);
            }
            else
            {
                uiRole.jijiaAni.gameObject.SetActive(false);
            }
        }
        else if (longID == 1)//龙神
        {
            if (isOtherPanel)
            {
                otherPanel.SetDargonGodAniState(true, UiRole.State.Move);
            }
            else
            {
                uiRole.SetLongShenAniState(true, UiRole.State.Move);
            }
        }
    }
    /// <summary>
    /// At the end of a transform into the mech: id 0 puts the mech animation into Move, and id 1
    /// hides the dragon animator. On the other panel, a false flag targets the mech animator.
    /// </summary>
    public void OnTransfromJiJiaEnd(int longID)
    {
        if (longID == 0)//霸王龙穿件变霸王龙
        {
            if (isOtherPanel)
            {
                otherPanel.SetDargonGodAniState(false, UiRole.State.Move);
            }
            else
            {
                uiRole.SetLongShenAniState(false, UiRole.State.Move);
            }
        }
        else if (longID == 1)//龙神
        {
            if (isOtherPanel)
            {
                otherPanel.baWangLongAni.gameObject.SetActive(false);
            }
            else
            {
                uiRole.baWangLongAni.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Only id 1 on the main panel turns the special effect on. OnSpecialAniEnd turns it off again.
    /// </summary>
    public void OnSpecialStart(int longID)
    {
        if (longID == 1)
        {
            if (!isOtherPanel)
            {
                uiRole.SetSpecialEffect(true);
            }
        }
    }
    //播放结束后的操作
    public void OnSpecialAniEnd(int longID)
    {
        // Id 0 returns the mech to Move only on the other panel. Id 1 returns the dragon to Move
        // on either panel.
        if (longID == 0)
        {
            if (isOtherPanel)
            {
                otherPanel.SetDargonGodAniState(false, UiRole.State.Move);
            }
        }
        else if (longID == 1)
        {
            if (!isOtherPanel)
            {
                uiRole.SetLongShenAniState(true, UiRole.State.Move);
                uiRole.SetSpecialEffect(false);
            }
            else
            {
                otherPanel.SetDargonGodAniState(true, UiRole.State.Move);
            }
        }
    }
    /// <summary>
    /// Only the other panel restarts Move after the entrance, and only for id 1.
    /// </summary>
    public void OnComeinEnd(int longID)
    {
        if (longID == 1)
        {
            if (isOtherPanel)
            {
                otherPanel.SetDargonGodAniState(true, UiRole.State.Move);
            }
        }
    }
}
