/*
 * Confirms buying a tank or plane role by showing its portrait, name and price. On confirm it pays
 * with debris items when enough are held; otherwise it uses the RMB special-user trial panel or
 * Data's purchase flow. The static OpenPanel finds the panel through UiMgr on first use and caches
 * it in self. openPanel stores the role and calls showDetials, which sets beBuyUseDebris for
 * BtnBuy to read. Closing deactivates the object and clears self when DestroyClose returns true,
 * so the next OpenPanel looks the panel up again.
 */
using UnityEngine.UI;
using UnityEngine;

public class PanelBuyRoleTips : FormBase
{
    #region 内部变量


    public const string panelName = "PanelBuyRoleTips";
    public static PanelBuyRoleTips self;
    public Sprite[] headimg;
    public Image roleHeadImg;
    public Text roleName;
    public Text buyWord;
    public ShowCostBtn btnBuy;
    public Button btnBack;
    public Button btnBuyTF;
    public Transform buyNum;
    public Transform buyTX;

    RoleCost roleCost;

    RoleType roleType;
    int roleI;

    bool beBuyUseDebris;

    #endregion
    #region UI方法

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        // The lookup happens only while self is null; later calls reuse the cached component.
        if (PanelBuyRoleTips.self == null)
        {
            Transform tfPanel = UiMgr.self.GetPanel(panelName);
            if (tfPanel)
            {
                PanelBuyRoleTips.self = tfPanel.GetComponent<PanelBuyRoleTips>();
            }
        }
        self.openPanel(roleType, roleI);
    }

  

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuyTF.gameObject).onClick = OnButtonClick;
       
  
    }
    public void openPanel(RoleType type,int roleI)
    {
        // Reset on every open, because showDetials only ever sets it to true.
        beBuyUseDebris = false;
        roleType = type;
        this.roleI = roleI;
        gameObject.SetActive(true);
        showDetials();

    }
    void exitPanel() 
    {
        gameObject.SetActive(false);
        if (DestroyClose())
        {
            self = null;
        }

    }
    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuyTF.gameObject)
        {
            BtnBuy();
        }
    }
    public override  void BtnBack()
    {
        exitPanel();
    }
    public void BtnBuy()
    {
      
        if (beBuyUseDebris) 
        {
            // Spends the debris items, logged against this role's item ID, then records the
            // purchase and closes the panel.
            LItemManager.Instance.UseItem((int)roleCost.debrisType, roleCost.costDedirsNum, LogData.Get(LPayReason.BasePrice, ItemID.GetRoleItemID(roleType, roleI), 1));
            GameDataSave.BuyRole(roleType, roleI);
            consumeUnLockBack();
            return ;
           }


        // For RMB prices, two cases go to the try-use panel with consumeUnLockBack as its
        // callback. One is a special user on a channel that does not force UI validation; the
        // other is a simulated special user.
        if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB) 
        {
            if ((!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()
    || Data.self.isSimulateSpecialUser))
            {

                PanelTryUseRole.OpenPanel(roleType, roleI, true, false, consumeUnLockBack);
                return;
            }
        }

        // Every other case goes to Data's unlock purchase. The first callback, consumeUnLockBack,
        // closes the panel, and the second does nothing.
        Data.self.unLockGameRoleBuy(roleType, roleI, consumeUnLockBack, () => { });

        
    
	}
	
	public void consumeUnLockBack()
	{
        exitPanel();
	}
	void showDetials()
	{
          PayTypeEnum type = PayTypeEnum.RMB;

          int num = 0;

         // headimg[1] is used for tanks and headimg[0] for any other role type, so the array needs
         // two entries.
         roleHeadImg.sprite = (roleType == RoleType.T_Tank) ? headimg[1] : headimg[0];
		string name = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType,roleI)).name;

         // roleI indexes either the tank cost table or the plane cost table, depending on the role
         // type.
         roleCost = (roleType == RoleType.T_Tank) ? RoleCostData.self.buyTankCost[roleI] : RoleCostData.self.buyPlaneCost[roleI];

          type = roleCost.buyRoleCost.costType;
          num = roleCost.buyRoleCost.costNum;
		roleName.text =name;
        // Debris is used only when the role allows it and the held count reaches the cost; for
        // example, 30 held against a cost of 30 qualifies.
        if (roleCost.beUseDebris
            && LItemManager.Instance.GetItem((int)roleCost.debrisType).Count >= roleCost.costDedirsNum)
        {
            beBuyUseDebris = true;
        }

        if (beBuyUseDebris)
        {
            buyWord.text = "是否花费" + LItemManager.Instance.GetItem((int)roleCost.debrisType).name;
            buyNum.gameObject.SetActive(false);
            buyTX.gameObject.SetActive(true);
        }
        else
        {
             buyNum.gameObject.SetActive(true);
             buyTX.gameObject.SetActive(false);
           
          
            if (type == PayTypeEnum.RMB)
            {

                // RMB prices come from the payment config entry; the button gets the price cast to
                // int, while the text shows it unconverted.
                LPayItem item = PaymentConfig.GetPayConfigItem((int)roleCost.buyRoleCost.buyItemId, 1, DealPayReason.RoleBuy, true);
                btnBuy.setShowBtn(type, (int)item.priceInRMB);
                buyWord.text = "是否花费" + item.priceInRMB.ToString() + Constant.self.getObjStr(type);
            }
            else
            {
                btnBuy.setShowBtn(type, num);
                buyWord.text = "是否花费" + num.ToString() + Constant.self.getObjStr(type);
            }
        }

        // Each branch above builds only the prefix, and the question suffix is appended here.
        buyWord.text += "购买？";




		
	}
    #endregion 


}
