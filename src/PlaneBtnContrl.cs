/*
 * Shows the unlock, upgrade, max-level and repair buttons for the selected plane and carries out
 * their actions. showBtn reads Data.self.curFollowCI and caches the index, level and cost data in
 * fields, then hides every button and shows the ones that fit ownership, level and HP. BtnUnLock
 * and BtnUpdateLV act on that cached index, so showBtn must run after each role change.
 * showInitAni replays the button reveal using the btnType left by the last showBtn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlaneBtnContrl : MonoBehaviour
{
    public RectTransform thisTF;
    public ShowCostBtn btnUnLock;
    public ShowCostBtn btnUpdate;
    public ShowCostBtn btnMaxLevel;
    public Transform btnRepair;

    public Transform unLockDebris;
    public Text unLockDebrisCost;
    public Image unLockDebrisImg;

    public Transform upLVDianTF;
    public Animator upLVAniBreath;
    public Transform upLVAniLight;
    public Transform buyTF;
    public Transform unlockTF;

    [CNName("升级提示点")]
    public GameObject lvUpRedpoint;
    private RoleCost roleCost;
    private int curFollowC, curFollowCLv;
    Vector3 initPos;
    /// <summary>
    /// showBtn sets this to 0 for an unowned plane and 1 for an owned one; showInitAni reads it.
    /// </summary>
    private int btnType;//0->解锁;1->升级;
    bool beHideUpLvBtn;
    void Awake()
    {
        // Stores the starting anchored position so showInitAni can snap the panel back before
        // replaying the reveal.
        initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
        if (unlockTF != null)
        {
            // The buy/unlock swap happens only when unlockTF is assigned; ShowBtUI decides which
            // of the two is visible.
            if (AldeniaManager.GetInstance.ShowBtUI)
            {
                buyTF.gameObject.SetActive(false);
                unlockTF.gameObject.SetActive(true);
            }
            else
            {
                buyTF.gameObject.SetActive(true);
                unlockTF.gameObject.SetActive(false);
            }
        }
    }
    public void showInitAni()
    {
        thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);
        btnUnLock.gameObject.SetActive(false);
        btnUpdate.gameObject.SetActive(false);
        btnMaxLevel.gameObject.SetActive(false);
        if (btnType == 0)
            StartCoroutine(showBtnAni(true));
        else
        {
            // showBtn clamps curFollowCLv to MaxLevel - 1, so this check passes for every owned
            // plane.
            if (curFollowCLv < RoleCostData.self.MaxLevel)
                StartCoroutine(showBtnAni(false));
        }
    }
    IEnumerator showBtnAni(bool buy)
    {
        if (buy)
        {
            btnUnLock.gameObject.SetActive(true);
            yield return null;
        }
        else
        {
            // The upgrade button appears first and the max-level button 0.2 s later.
            if (GameDataSave.GetLevel(RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel || !beHideUpLvBtn)
            {
                btnUpdate.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                btnMaxLevel.gameObject.SetActive(true);
            }
        }
    }
    public void showBtn(bool beHideUpLVBtn)
    {
        this.beHideUpLvBtn = beHideUpLVBtn;
        curFollowC = Data.self.curFollowCI;
        curFollowCLv = GameDataSave.GetLevel(RoleType.T_Plane, curFollowC);
        // The clamp keeps the level usable as an index into upLVCost: with MaxLevel 10 and a saved
        // level of 10, curFollowCLv becomes 9 and upLVCost[9] is shown.
        if (curFollowCLv >= RoleCostData.self.MaxLevel)
            curFollowCLv = RoleCostData.self.MaxLevel - 1;

        roleCost = RoleCostData.self.buyPlaneCost[curFollowC];

        // 每次刷新隐藏所有按钮
        hideTransform();
        // Every button is hidden before the checks below, so no button left over from the previous
        // plane stays visible.
        if (!GameDataSave.BeHas(RoleType.T_Plane, curFollowC))            // 未购买
        {
            btnType = 0;
            btnUnLock.gameObject.SetActive(true);

            PayTypeEnum dealType = RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.costType;
            if (dealType == PayTypeEnum.RMB)
            {
				// For RMB the displayed price comes from the payment config entry for buyItemId,
				// cast to int; other currencies show costNum directly.
				LPayItem configItem = PaymentConfig.GetPayConfigItem((int)RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.buyItemId, 1, DealPayReason.BuyRole, true);
                btnUnLock.setShowBtn(dealType, (int)configItem.priceInRMB);
            }
            else
                btnUnLock.setShowBtn(dealType, RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.costNum);

            if (roleCost.beUseDebris)
            {
                unLockDebris.gameObject.SetActive(true);
                // With 3 debris held and 5 needed, the text reads "(3/5        )".
                string debrisNum = "(" + LItemManager.Instance.GetItem((int)roleCost.debrisType).Count + "/" + roleCost.costDedirsNum + "        )";
                unLockDebrisCost.text = debrisNum;
                unLockDebrisImg.sprite = Constant.self.planeDebrisImg[curFollowC];
                // Once enough debris is held, the unlock button shows the debris cost instead of
                // the purchase cost.
                if (LItemManager.Instance.GetItem((int)roleCost.debrisType).Count >= roleCost.costDedirsNum)
                {
                    btnUnLock.setShowBtn((int)roleCost.debrisType, roleCost.costDedirsNum);
                }
            }
            else
            {
                unLockDebris.gameObject.SetActive(false);
            }
        }
        else//已购买且拥有
        {
            btnType = 1;
            unLockDebris.gameObject.SetActive(false);
            // Because beHideUpLVBtn is false, the upgrade button shows whatever the level.
            if (GameDataSave.GetLevel(RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel || !beHideUpLVBtn)
            {
                btnUpdate.gameObject.SetActive(true);
                btnUpdate.setShowBtn(RoleCostData.self.upLVCost[curFollowCLv].costType, RoleCostData.self.upLVCost[curFollowCLv].costNum);
                // Without a repair button, max-level appears beside upgrade; with one, the block
                // below decides.
                if (btnRepair == null)
                    SetMaxLevel();
            }

            if (btnRepair != null)
            {
                // This local named self is the saved record for the current plane, not Data.self.
                Data.SavePlayer self = Data.self._saveFollowC[curFollowC];
                // The max-level button shows only when beRepairBtn is on, the plane is below
                // MaxLevel and its HP is full; in every other case the repair button shows.
                if (AldeniaManager.GetInstance.beRepairBtn && GameDataSave.GetLevel(RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel && self.Hp >= self.MaxHp)
                {
                    SetMaxLevel();
                }

                else
                    btnRepair.gameObject.SetActive(true);
            }

            // The level-up indicators use the real saved level, not the clamped curFollowCLv, so
            // they turn off at MaxLevel.
            if (GameDataSave.GetLevel(RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel)
            {
                if (upLVDianTF)
                    upLVDianTF.gameObject.SetActive(true);
                if (upLVAniBreath)
                    upLVAniBreath.enabled = true;
                if (upLVAniLight)
                    upLVAniLight.gameObject.SetActive(true);

                if (lvUpRedpoint)
                    lvUpRedpoint.SetActive(true);
            }
            else
            {
                if (upLVDianTF)
                    upLVDianTF.gameObject.SetActive(false);
                if (upLVAniBreath)
                    upLVAniBreath.enabled = false;
                if (upLVAniLight)
                    upLVAniLight.gameObject.SetActive(false);

                if (lvUpRedpoint)
                    lvUpRedpoint.SetActive(false);
            }
        }
    }

    void hideTransform()
    {
        if (btnUnLock != null)
            btnUnLock.gameObject.SetActive(false);
        if (btnUpdate != null)
            btnUpdate.gameObject.SetActive(false);
        if (btnMaxLevel != null)
            btnMaxLevel.gameObject.SetActive(false);
        if (btnRepair != null)
            btnRepair.gameObject.SetActive(false);
    }

    //升级按钮  
    public void BtnLoadProperty()
    {
        // Relies on PanelSelectPlane.self being set. It closes the select panel, opens the upgrade
        // panel with the same showSelectChapter, and moves the camera.
        PanelSelectPlane.self.exitPanel();
        PanelPlaneUpdate.OpenPanel(PanelSelectPlane.self.showSelectChapter);
        PanelCarport.self.setCameraMoveChange(CameraMoveType.升级界面, null);
    }

    /// <summary>
    /// 显示一键满等级
    /// </summary>
    void SetMaxLevel()
    {
        if (btnMaxLevel != null)
        {
            btnMaxLevel.gameObject.SetActive(true);

            PayTypeEnum dealType = RoleCostData.self.maxLevelCost.costType;
            if (dealType == PayTypeEnum.RMB)
            {
                // The RMB price comes from payment config entry 49, the same id BtnMaxLevel passes
                // to PanelGiftNoNormal.
                LPayItem configItem = PaymentConfig.GetPayConfigItem(49, 1, DealPayReason.BuyRole, true);
                btnMaxLevel.setShowBtn(dealType, (int)configItem.priceInRMB);
            }
            else
                btnMaxLevel.setShowBtn(dealType, RoleCostData.self.maxLevelCost.costNum);
        }
    }

    #region 按钮方法

    // 解锁
    public void BtnUnLock()
    {
        //判断是否可使用碎片解锁
        if (roleCost.beUseDebris && LItemManager.Instance.UseItem((int)roleCost.debrisType, roleCost.costDedirsNum, LogData.Get(LPayReason.PayRoleFetter, 20 + curFollowC, 1, -1)))
        {
            // Reached only when the plane allows debris and UseItem succeeds in spending
            // costDedirsNum of them; otherwise a purchase is attempted below.
            GameDataSave.BuyRole(RoleType.T_Plane, curFollowC);
        }
        else
        {
            // Special users buying with RMB get the trial panel instead; every other case goes to
            // unLockGameRoleBuy with empty callbacks.
            if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB && (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && (Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser))      // 特殊用户
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, curFollowC, true, false, null);
                return;
            }
            Data.self.unLockGameRoleBuy(RoleType.T_Plane, curFollowC, () =>
            {
            }, () =>
            {
            });
        }
    }

    // 升级
    public void BtnUpdateLV()
    {
        Logment.GetInstance.SendPageLog(false, "升级按钮", "升级");
        // Both callbacks are empty, so this method itself refreshes no buttons after a purchase.
        Data.self.upLVGameRoleBuy(RoleType.T_Plane, curFollowC, false, () =>
        {
        }, () =>
        {
        });
    }

    // 一键满级
    public void BtnMaxLevel()
    {
        Logment.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");

        // Uses the same special-user test as BtnUnLock: those users see gift panel 49, and all
        // other users go through maxLVGameRoleBuy.
        if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && (Payment.GetInstance.GetIsSpecialUser()) || Data.self.isSimulateSpecialUser))      // 特殊用户
        {
            PanelGiftNoNormal.OpenPanel(49, RoleType.T_Plane, curFollowC, () =>
            {
            });
        }
        else
        {
            Data.self.maxLVGameRoleBuy(RoleType.T_Plane, curFollowC, () =>
            {
            }, () =>
            {
            });
        }
    }

    // 修复
    public void BtnRepair()
    {
        Logment.GetInstance.SendPageLog(false, "修复", "角色主动修复界面");
        // Reads Data.self.curFollowCI directly rather than the cached curFollowC.
        PanelRepairTips.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
    }

    #endregion
}
