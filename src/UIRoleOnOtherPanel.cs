/*
 * Drives a dragon-god model outside the main role view using two animators, dragon and mech,
 * through their "StateI" integer parameter. curJiJiaState records the current form. OnEnable shows
 * only that form's animator and sets the entrance state on the dragon animator. SetLongToJiJia
 * turns both animators on and plays the transform toward the other form, flipping curJiJiaState.
 */
using UnityEngine;
using DG.Tweening;

public class UIRoleOnOtherPanel : MonoBehaviour
{
    [CNName("霸王龙动画")]
    public Animator baWangLongAni;
    [CNName("机甲动画")]
    public Animator jijiaAni;
    [CNName("当前龙神机甲状态")]
    public UiRole.LongShenState curJiJiaState = UiRole.LongShenState.机甲;

    void OnEnable()
    {
        InitShowModel();
        ShowDragonAni();
    }

    void InitShowModel()
    {
        // One animator is active for each of the two states shown here, so the inspector value of
        // curJiJiaState decides the starting form.
        jijiaAni.gameObject.SetActive(curJiJiaState == UiRole.LongShenState.机甲);
        baWangLongAni.gameObject.SetActive(curJiJiaState == UiRole.LongShenState.龙);
    }
    //播放出场动画
    void ShowDragonAni()
    {
        SetDargonGodAniState(true, UiRole.State.出场);
    }

    //long变jijia
    public void SetLongToJiJia()
    {
        // Both forms stay visible during a transform. The end callbacks in UIBaWangLongAni then
        // hide the finished one: OnTransfromLongEnd with id 0 hides the mech, and
        // OnTransfromJiJiaEnd with id 1 hides the dragon.
        jijiaAni.gameObject.SetActive(true);
        baWangLongAni.gameObject.SetActive(true);
        if (curJiJiaState == UiRole.LongShenState.机甲)
        {
            WDebug.WLog("播放机甲变成龙的动画");
            //先关闭动画
            SetDargonGodAniState(false, UiRole.State.变成龙);
            //播放动画
            SetDargonGodAniState(true, UiRole.State.变成龙);
            //重置当前的机甲状态
            curJiJiaState = UiRole.LongShenState.龙;
        }
        else
        {
            WDebug.WLog("播放龙变成机甲的动画");
            // The false call sets the mech animator and the true call sets the dragon animator, so
            // both switch to the same state value.
            SetDargonGodAniState(false, UiRole.State.变成机甲);
            SetDargonGodAniState(true, UiRole.State.变成机甲);
            curJiJiaState = UiRole.LongShenState.机甲;
        }
        WDebug.WLog("是否显示" + this.gameObject.activeSelf);
    }

    //设置动画的播放
    public void SetDargonGodAniState(bool isDragon,UiRole.State anistate)
    {
        if (isDragon)
        {
            baWangLongAni.SetInteger("StateI", (int)anistate);
        }
        else
        {
            jijiaAni.SetInteger("StateI", (int)anistate);
        }
    }
}
