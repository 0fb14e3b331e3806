/*
 * Picks a role to recommend for the panel's roleType and shows it. getPuahRoleType suggests a tank
 * or plane, falling back to the current selection, and showDetials shows that model. It then
 * passes the same type and index to the button and sort components.
 */
using System;
using UnityEngine;

public class PushRoleShow : MonoBehaviour
{    
    public ShowTanks tankTF;
    public ShowPlanes planeTF;
    public pushBtnContrl pushBtnContrl;
    public SortCompent sortTF;
    [NonSerialized]
    public RoleType roleType;
    [NonSerialized]
    public int roleI;

    #region 外部属性设置
    //显示推荐角色及其对应按钮与排序
    public void showDetials()
    {
        hideRoles();
        // Falls back to the current tank or plane when nothing is suggested or AldeniaManager's
        // bePopRole is false.
        roleI = getPuahRoleType(roleType);
        // A roleType value of 0 is treated as the tank branch; every other value goes to the plane
        // branch.
        if((int)roleType==0)
        {
            if(roleI==-1 || !AldeniaManager.GetInstance.bePopRole)
            {
                roleI = Data.self.curPlayerI;
            }
            if(!tankTF.gameObject.activeSelf)
            {
                tankTF.gameObject.SetActive(true);
            }
            tankTF.showTanks(roleI);
        }
        else
        {
            if (roleI == -1 || !AldeniaManager.GetInstance.bePopRole)
            {
                roleI = Data.self.curFollowCI;
            }
            if (!planeTF.gameObject.activeSelf)
            {
                planeTF.gameObject.SetActive(true);
            }
            planeTF.showPlanes(roleI);
        }
        pushBtnContrl.showDetials(roleType, roleI);
        sortTF.showSort(roleType, roleI);
    }

    private void hideRoles()
    {
        tankTF.gameObject.SetActive(false);
        planeTF.gameObject.SetActive(false);
    }
    #endregion

    #region 内部函数
    //按角色类型获取推荐角色：优先未拥有的，其次未满级的，都没有则返回-1
    private int getPuahRoleType(RoleType type)
    {
        // Types other than 0 and T_Plane get -1, which showDetials replaces with the current
        // plane.
        if ((int)type == 0)
        {
            return getPushTank();
        }
        else if (type == RoleType.T_Plane)
        {
            return getPushPlane();
        }
        return -1;
    }
    private int getPushTank()
    {
        // Scans from the highest index down. With four tanks where 3 is owned and 2 is not, it
        // returns 2. Only when every tank is owned does the second pass return the highest tank
        // below MaxLevel.
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--)
        {
            if (!GameDataSave.BeHas(RoleType.T_Tank, i))
            {
                return i;
            }
        }
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--)
        {
            if (GameDataSave.GetLevel(RoleType.T_Tank, i) < RoleCostData.self.MaxLevel)
            {
                return i;
            }
        }
        return -1;
    }
    private int getPushPlane()
    {
        // Same two-pass order as the tank search: the highest unowned plane first, then the
        // highest plane below MaxLevel, else -1.
        for (int i = Data.self._saveFollowC.Length - 1; i >= 0; i--)
        {
            if (!GameDataSave.BeHas(RoleType.T_Plane, i))
            {
                return i;
            }
        }

        for (int i = Data.self._saveFollowC.Length - 1; i >= 0; i--)
        {

            if (GameDataSave.GetLevel(RoleType.T_Plane, i) < RoleCostData.self.MaxLevel)
            {
                return i;
            }
        }
        
        return -1;
    }
    #endregion
}
