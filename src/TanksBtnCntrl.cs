/*
 * Drives the tank screen's action buttons for the selected tank. showBtn reads
 * Data.self.curPlayerI and picks a mode: unowned tanks get the unlock button priced in currency,
 * RMB or debris; owned tanks get upgrade, max-level or repair buttons plus upgrade hint markers.
 * showInitAni replays the button reveal for the mode showBtn last chose. The Btn methods are click
 * handlers that pass purchases to Data.self, payment panels or other panels.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;
using UTools;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class TanksBtnCntrl : MonoBehaviour {

    public RectTransform thisTF;

    [CNName("解锁按钮")]
    public ShowCostBtn btnUnLock;
    [CNName("升级按钮")]
    public ShowCostBtn btnUpdate;
    [CNName("一键满级按钮")]
    public ShowCostBtn btnMaxLevel;
    [CNName("修复按钮")]
    public Transform btnRepair;

    public Transform unLockDebris;
    public Text unLockDebrisCost;
    public Image unLockDebrisImg;

    [CNName("一键满级提示点")]
    public Transform upLVDianTF;
    public Animator upLVAniBreath;
    public Transform upLVAniLight;

    public GameObject buyTF;
    public Transform unLockTF;

    [CNName("升级提示点")]
    public GameObject lvUpRedpoint;

    RoleCost roleCost;
    /// <summary>
    /// curPlayerLv is clamped to MaxLevel - 1 so it can index upLVCost; for example, MaxLevel 10
    /// with saved level 10 gives 9.
    /// </summary>
    int curPlayer, curPlayerLv;
    //0购买   1升级
    int btnType;
    //隐藏坦克升级按钮
    bool beHideUpLvBtn;
    /// <summary>
    /// Anchored position captured in Awake and restored before each reveal animation.
    /// </summary>
    Vector3 initPos;
    private void Awake()
    {
        initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
        if (buyTF != null)
        {
            // The ShowBtUI flag chooses once, at startup, between the unlock layout and the buy
            // layout.
            if (AldeniaManager.GetInstance.ShowBtUI)
            {
                buyTF.gameObject.SetActive(false);
                unLockTF.gameObject.SetActive(true);
            }
            else
            {
                buyTF.gameObject.SetActive(true);
                unLockTF.gameObject.SetActive(false);
            }
        }
    }
    //动画方式初始化界面
    public void showInitAni()
    {
        thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);

        btnUnLock.gameObject.SetActive(false);
        btnUpdate.gameObject.SetActive(false);
        btnMaxLevel.gameObject.SetActive(false);

        // btnType 0 (unowned) reveals the unlock button; otherwise the upgrade reveal runs while
        // the cached level is below MaxLevel.
        if (btnType == 0)
        {
            StartCoroutine(showBtnAni(true));
        } 
        else if (curPlayerLv < RoleCostData.self.MaxLevel)
        {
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
            // Buttons appear unless the tank is at max level and hiding was requested; btnMaxLevel
            // follows btnUpdate after 0.2 s.
            if (GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel ||
                !beHideUpLvBtn)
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
        curPlayer = Data.self.curPlayerI;
        curPlayerLv = GameDataSave.GetLevel(RoleType.T_Tank, curPlayer);
        if (curPlayerLv >= RoleCostData.self.MaxLevel)
        {
            curPlayerLv = RoleCostData.self.MaxLevel - 1;
        }
        
        roleCost = RoleCostData.self.buyTankCost[curPlayer];

        hideTransform();
        if (!GameDataSave.BeHas(RoleType.T_Tank, curPlayer))
        {
            btnType = 0;
            btnUnLock.gameObject.SetActive(true);
            // RMB prices come from the payment config's priceInRMB for the tank's buyItemId, cast
            // to int; other currencies show costNum as is.
            PayTypeEnum payType = roleCost.buyRoleCost.costType;
            if (payType == PayTypeEnum.RMB)
            {
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int)RoleCostData.self.buyTankCost[curPlayer].buyRoleCost.buyItemId, 1, DealPayReason.购买成就物品, true);
                btnUnLock.setShowBtn(payType, (int)payItem.priceInRMB);
            }
            else
            {
                btnUnLock.setShowBtn(payType, roleCost.buyRoleCost.costNum);
            }

            if (roleCost.beUseDebris)
            {
                unLockDebris.gameObject.SetActive(true);
                // Shows owned and needed debris, for example "(12/30        )".
                string showstring = "(" + LItemManager.Instance.GetItem((int)roleCost.debrisType).Count + "/" + 
                    roleCost.costDedirsNum + "        )";
                unLockDebrisCost.text = showstring;
                unLockDebrisImg.sprite = Constant.self.tankDebrisImg[curPlayer];
                // With enough debris, the button switches to the debris price, replacing the price
                // set just above.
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
        else
        {
            btnType = 1;
            unLockDebris.gameObject.SetActive(false);
            
            //隐藏时不显示最高级显示
            if (GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel || !beHideUpLVBtn)
            {
                // The upgrade cost uses the clamped level, so at max level it shows the last
                // upgrade entry. Without a repair button, the max-level button is shown alongside
                // it.
                btnUpdate.gameObject.SetActive(true);
                btnUpdate.setShowBtn(RoleCostData.self.upLVCost[curPlayerLv].costType, RoleCostData.self.upLVCost[curPlayerLv].costNum);
                if(btnRepair == null)
                {
                    ShowMaxLevel();
                }
            }
            if (btnRepair != null)
            {
                //满级判断
                Data.SavePlayer playerData = Data.self._savePlayers[curPlayer];
                // With a repair button present, the max-level button replaces it only when the
                // repair flag is on, the tank is below max level and at full HP; otherwise the
                // repair button shows.
                if (AldeniaManager.GetInstance.beRepairBtn && GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel && playerData.Hp >= playerData.MaxHp)
                {
                    ShowMaxLevel();
                }
                else
                {
                    btnRepair.gameObject.SetActive(true);
                }
            }
            //提示点开关
            if (GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel)
            {
                // Hint markers light up only while the tank can still be upgraded; each one is
                // optional and null-checked.
                if (upLVDianTF) upLVDianTF.gameObject.SetActive(true);
                if (upLVAniBreath) upLVAniBreath.enabled = true;
                if (upLVAniLight) upLVAniLight.gameObject.SetActive(true);
                if (lvUpRedpoint) lvUpRedpoint.SetActive(true);
            }
            else
            {
                if (upLVDianTF) upLVDianTF.gameObject.SetActive(false);
                if (upLVAniBreath) upLVAniBreath.enabled = false;
                if (upLVAniLight) upLVAniLight.gameObject.SetActive(false);
                if (lvUpRedpoint) lvUpRedpoint.SetActive(false);
            }
        }
    }
    void hideTransform()
    {
        if (btnUnLock != null) btnUnLock.gameObject.SetActive(false);
        if (btnUpdate != null) btnUpdate.gameObject.SetActive(false);
        if (btnMaxLevel != null) btnMaxLevel.gameObject.SetActive(false);
        if (btnRepair != null) btnRepair.gameObject.SetActive(false);
    }
    public void BtnLoadProperty()
    {
        //打开托装备 显示当前车辆的特性
        WDebug.WLog("坦克界面升级按钮");
        PanelSelectTank.self.exitPanel();
        PanelTankUpdate.OpenPanel(PanelSelectTank.self.showSelectChapter);
        PanelCarport.self.setCameraMoveChange(CameraMoveType.升级界面, null);

    }
    void ShowMaxLevel()
    {
        if (btnMaxLevel != null)
        {
            btnMaxLevel.gameObject.SetActive(true);
            // The RMB price comes from the max-level gift box's payment entry; other currencies
            // use maxLevelCost.costNum.
            if (RoleCostData.self.maxLevelCost.costType == PayTypeEnum.RMB)
            {
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int)GiftBoxLevel.最高等级礼包, 1, DealPayReason.购买成就物品, true);
                btnMaxLevel.setShowBtn(RoleCostData.self.maxLevelCost.costType, (int)payItem.priceInRMB);
            }
            else
            {
                btnMaxLevel.setShowBtn(RoleCostData.self.maxLevelCost.costType, RoleCostData.self.maxLevelCost.costNum);
            }
        }
    }

    public void BtnUnLock()
    {
        // Debris is tried first, using the roleCost cached by the last showBtn. If UseItem
        // succeeds, the tank is bought and the payment paths are skipped; otherwise the method
        // falls through. 10 + curPlayer is passed to the log.
        if (roleCost.beUseDebris)
        {
            if (LItemManager.Instance.UseItem((int)roleCost.debrisType, roleCost.costDedirsNum, LogData.Get(LPayReason.Unknown, 10 + curPlayer)))
            {
                GameDataSave.BuyRole(RoleType.T_Tank, curPlayer);
                return;
            }
        }

        // && binds tighter than ||, so the try-use panel opens for RMB tanks when either (the
        // channel is not forced to validate UI and the user is special) or special-user simulation
        // is on.
        if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB && (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser() || Data.self.isSimulateSpecialUser))
        {
            PanelTryUseRole.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI, true, false, null);
        }
        else
        {
            Data.self.unLockGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, (() =>
            {
            }),
            () =>
            {

            });
        }
    }
    public void BtnUpdateLV()
    {
        Logment.GetInstance.SendPageLog(false, "升级按钮", "升级");
        Data.self.upLVGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, false, (() =>
        {
        }), () =>
        {

        });
    }
    public void BtnMaxLv()
    {
        Logment.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");
        // This is the same special-user test as BtnUnLock, without the RMB check; these users get
        // the max-level gift panel instead of the direct purchase.
        if (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser() || Data.self.isSimulateSpecialUser)
        {
            PanelGiftNoNormal.OpenPanel(GiftBoxLevel.最高等级礼包, RoleType.T_Tank, Data.self.curPlayerI, () =>
            {
            });
            return;            
        }
        Data.self.maxLVGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, (() =>
        {
        }),
        () =>
        {

        });
    }
    public void BtnRepair()
    {
        Logment.GetInstance.SendPageLog(false, "修复", "角色主动修复界面");
        PanelRepairTips.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
    }
}
