/*
 * Shows one action button for the recommended role. showDetials resolves the role index and then
 * picks the unlock, upgrade or repair button by ownership and level. It fills the chosen button's
 * cost and shows the shared cost label. The button callbacks unlock, open the upgrade panel or
 * open the repair prompt for the role stored by the last showDetials call.
 */
using UnityEngine;
using UnityEngine.UI;
/*
*展示推荐角色界面-按钮组件
 * 显示推荐角色界面-按钮-显示解锁按钮/显示升级按钮/显示修复按钮
*/

public class pushBtnContrl : MonoBehaviour
{
    public GoalPush goalPush;
    public ShowCostBtn unLockBtn;
    public ShowCostBtn upLVBtn;
    public ShowCostBtn repairBtn;
    public Transform costNum;

    private RoleType roleType;
    private int roleI;
    private int showType;       //0-解锁界面 1-升级界面 2-修复界面

    #region 外部属性设置
    //修改属性（显示解锁/升级/修复按钮）
    public void showDetials(RoleType roleType,int roleI)
    {
        hideBtn();
        this.roleType = roleType;
        // -1 falls back to the current tank or plane, decided by whether roleType is 0.
        if (roleI== -1)
            this.roleI = (int)roleType == 0 ? Data.self.curPlayerI : Data.self.curFollowCI;
        else
            this.roleI = roleI;
        // The parameter is rebound so the cost lookups below use the resolved index, never -1.
        roleI = this.roleI;

        CostDatas cost = new CostDatas();
        cost = (int)roleType == 0 ? RoleCostData.self.buyTankCost[roleI].buyRoleCost : RoleCostData.self.buyPlaneCost[roleI].buyRoleCost;
        if (!GameDataSave.BeHas(roleType, roleI))//角色界面显示
        {
            unLockBtn.gameObject.SetActive(true);
            if(cost.costType==PayTypeEnum.RMB)
            {
                // For RMB prices, the shown amount comes from PaymentConfig's entry for buyItemId,
                // truncated to int.
                LPayItem item = PaymentConfig.GetPayConfigItem((int)cost.buyItemId, 1, DealPayReason.RoleCost, true);
                unLockBtn.setShowBtn(cost.costType, (int)item.priceInRMB);
            }
            else
            {
                unLockBtn.setShowBtn(cost.costType, cost.costNum);
            }
            
            costNum.gameObject.SetActive(true);
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleCostData.self.MaxLevel)
        {
            upLVBtn.gameObject.SetActive(true);
            // Upgrade cost is indexed by the current level, so level 2 reads upLVCost[2].
            upLVBtn.setShowBtn(RoleCostData.self.upLVCost[GameDataSave.GetLevel(roleType, roleI)].costType,
                RoleCostData.self.upLVCost[GameDataSave.GetLevel(roleType, roleI)].costNum);
            costNum.gameObject.SetActive(true);
        }
        else
        {
            // A role at max level gets the repair button, priced by getRepairCost(0).
            CostDatas repailCost = RoleCostData.self.getRepairCost(0);
            repairBtn.gameObject.SetActive(true);
            repairBtn.setShowBtn(repailCost.costType, repailCost.costNum);

            costNum.gameObject.SetActive(true);
        }
    }

    private void hideBtn()
    {
        unLockBtn.gameObject.SetActive(false);
        upLVBtn.gameObject.SetActive(false);
        repairBtn.gameObject.SetActive(false);
        costNum.gameObject.SetActive(false);
    }
    #endregion

    #region 按钮回调事件
    //当前按钮显示解锁按钮->点击后解锁图片
    public void BtnUnLock()
    {
        Data.self.unLockGameRoleBuy(roleType, roleI, () => {
            // After a successful unlock, the selection moves to the new role only if its index is
            // higher than the current one. The data is then saved and the recommendation is
            // rebuilt.
            if ((int)roleType == 0 && roleI > Data.self.curPlayerI)
            {
                Data.self.curPlayerI = roleI;
            }
            if (roleType == RoleType.T_Plane && roleI > Data.self.curFollowCI)
            {
                Data.self.curFollowCI = roleI;
            }
            Data.self.SetSaveData();
            goalPush.showPushDetails();
        },()=> {
        });
    }

    //当前按钮显示升级按钮
    public void BtnUpLv()
    {
        Logment.GetInstance.SendPageLog(false, "升级", "面板升级子界面");
        PanelUpdate.OpenPanel(roleType, roleI, false);
    }
    
    //当前按钮显示修复按钮
    public void BtnRepair()
    {
        PanelRepairTips.OpenPanel(roleType, roleI);
    }
    #endregion
}
