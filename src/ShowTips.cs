/*
 * Plays the role level-up tip. showRoleUpLv plays a sound and shows the tip. Update then polls the
 * animator's base layer and deactivates this whole object once the current state's normalized time
 * reaches 1.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ShowTips : MonoBehaviour
{
    public Transform Tip_roleUpLvTF;
    public Animator ani_roleUpLv;
    AnimatorStateInfo stateinfo_roleUpLv;

    Action checkAction;
    void Start()
    {

    }

    void Update()
    {
        updateRoleUpLvAni();
    }

    public void CheckAni(Action checkAction)
    {
        this.checkAction = checkAction;
    }

    public void showRoleUpLv()
    {
        //升级获取角色动画
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);

        Tip_roleUpLvTF.gameObject.SetActive(true);
    }
    void updateRoleUpLvAni()
    {
        if (!Tip_roleUpLvTF.gameObject.activeSelf)
        {
            return;
        }
        stateinfo_roleUpLv = ani_roleUpLv.GetCurrentAnimatorStateInfo(0);
        // normalizedTime counts completed loops, so 1 means the first full play has ended.
        if (stateinfo_roleUpLv.normalizedTime >= 1)
        {
            gameObject.SetActive(false);
        }
    }



}
