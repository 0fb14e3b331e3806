/*
 * Chooses which role type the push panel shows and keeps the two selection markers in step with
 * it. OnEnable picks a default from a counter, and BtnRole1 and BtnRole2 let the player switch.
 * Both routes leave the type in pushRoleShow. OnEnable only sets the type, so showPushDetails must
 * be called to redraw.
 */
using UnityEngine;

public class GoalPush : MonoBehaviour
{
    public Transform selectrole1;
    public Transform selectrole2;

    public PushRoleShow pushRoleShow;

    // Use this for initialization
    void OnEnable()
    {
        if (PanelLevelGoalEndLess.bePanelActive())
        {
            // Every third entry gets the plane: a counter of 2, 5 or 8 gives (n+1)%3 == 0, while
            // 0, 1, 3 or 4 give the tank.
            if ((Data.self.EnterEndLessModelNum + 1) % 3 == 0)
            {
                pushRoleShow.roleType = RoleType.T_Plane;
            }
            else
            {
                pushRoleShow.roleType = RoleType.T_Tank;
            }
        }
        else
        {
            if ((Data.self.selectChapterI + 1) % 3 == 0)
            {
                pushRoleShow.roleType = RoleType.T_Plane;
            }
            else
            {
                pushRoleShow.roleType = RoleType.T_Tank;
            }
        }

    }

    public void showPushDetails()
    {
        pushRoleShow.showDetials();
        selectrole1.gameObject.SetActive(pushRoleShow.roleType == RoleType.T_Tank ? true : false);
        selectrole2.gameObject.SetActive(pushRoleShow.roleType == RoleType.T_Plane ? true : false);

    }

    #region 响应点击事件

    public void BtnRole1()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        selectrole1.gameObject.SetActive(true);
        selectrole2.gameObject.SetActive(false);

        setRoleType(RoleType.T_Tank);
    }

    public void BtnRole2()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        selectrole1.gameObject.SetActive(false);
        selectrole2.gameObject.SetActive(true);

        setRoleType(RoleType.T_Plane);
    }
    #endregion

    public void setRoleType(RoleType type)
    {
        pushRoleShow.roleType = type;
        showPushDetails();
    }

}
