/*
 * Shows one of three buttons for the pushed tank or plane on the result screens: unlock with its
 * price when the role is not owned, upgrade when it is owned below MaxLevel, and repair when it is
 * at MaxLevel. showSettleBtn stores the role and outcome and picks the button, and updateBtn
 * repeats that choice with the stored role. The handlers unlock through Data.self or open the
 * upgrade or repair panel for the stored role.
 */
using System;
using Tanks.GameDataManager;
using Tanks.GameDataManager.Pay;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class SettleBtnContrl : MonoBehaviour
{

    public ShowCostBtn btnUnLock;
    public ShowCostBtn btnUpLv;
    public ShowCostBtn btnRepair;

    RoleType roleType;
    int roleI;
    /// <summary>
    /// 进入游戏是否胜利，依此选择显示内容
    /// </summary>
    bool success;
    private static Action mq;
    
    /// <summary>
    /// 展示购买推送坦克或者飞机时的按钮显示
    /// </summary>
    /// <param name="roleType">展示对象的枚举</param>
    /// <param name="roleI">展示对象的索引值</param>
    /// <param name="success">进入游戏是否胜利，依此选择显示内容</param>
    public void showSettleBtn(RoleType roleType, int roleI,bool success)
    {
        this.success = success;
        this.roleType = roleType;
        this.roleI = roleI;
        // All three buttons are hidden first, so exactly one is visible once a branch below runs.
        hideBtn();
        // Tanks use buyTankCost and any other type uses buyPlaneCost, both indexed by roleI.
        RoleCost roleCost = roleType == RoleType.T_Tank ? RoleCostData.self.buyTankCost[roleI] : RoleCostData.self.buyPlaneCost[roleI];
        if (!GameDataSave.BeHas(roleType, roleI))
        {
            btnUnLock.gameObject.SetActive(true);
            // Real-money prices come from the payment config item named by buyItemId and are shown
            // as an int; other currencies show costNum directly.
            if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB)
            {
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int) roleCost.buyRoleCost.buyItemId, 1,
                    DealPayReason.STORE_BUY_MONEY, true);
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, (int)payItem.priceInRMB);
            }
            else
            {
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
            }
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleCostData.self.MaxLevel)
        {
            btnUpLv.gameObject.SetActive(true);
        }
        else
        {
            btnRepair.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 购买坦克或飞机后更新按钮UI显示
    /// </summary>
    public void updateBtn()
    {
        hideBtn();
        // Same choice as showSettleBtn, using the role stored by the last showSettleBtn call.
        RoleCost roleCost = roleType == RoleType.T_Tank ? RoleCostData.self.buyTankCost[roleI] : RoleCostData.self.buyPlaneCost[roleI];
        if (!GameDataSave.BeHas(roleType, roleI))
        {
            btnUnLock.gameObject.SetActive(true);
            if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB)
            {
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int) roleCost.buyRoleCost.buyItemId, 1,
                    DealPayReason.STORE_BUY_MONEY, true);
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, (int)payItem.priceInRMB);
            }
            else
            {
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
            }
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleCostData.self.MaxLevel)
        {
            btnUpLv.gameObject.SetActive(true);
        }
        else
        {
            btnRepair.gameObject.SetActive(true);
        }
        
    }

    void hideBtn()
    {
        btnUnLock.gameObject.SetActive(false);
        btnUpLv.gameObject.SetActive(false);
        btnRepair.gameObject.SetActive(false);
    }


    #region UI交互按钮

    public void BtnUnLock()
    {
        // On success, the buttons are rebuilt for the same role, and the current tank or follow
        // index is raised to the unlocked one when it is higher. For example, with curPlayerI 1,
        // unlocking tank 3 sets it to 3, while unlocking tank 0 leaves it unchanged. The failure
        // callback does nothing.
        Data.self.unLockGameRoleBuy(roleType, roleI, () =>
        {
            showSettleBtn(roleType,roleI,success);
            if (roleType == RoleType.T_Tank && roleI > Data.self.curPlayerI)
            {
                Data.self.curPlayerI = roleI;
            }

            if (roleType == RoleType.T_Plane && roleI > Data.self.curFollowCI)
            {
                Data.self.curFollowCI = roleI;
            }
        },()=>{ });
    }

    public void BtnUpdateLv()
    {
        Logment.GetInstance.SendPageLog(false, "升级按钮", "升级");
        // Logs the press, then opens the upgrade panel for the stored role.
        PanelUpdate.OpenPanel(roleType, roleI, false);
    }

    public void BtnRepair()
    {
       PanelRepairTips.OpenPanel(roleType, roleI);
    }

    #endregion
}
