/*
 * Shows one kind of price on a button: coins, diamonds, RMB, a role fragment, or free text. Every
 * public method calls hideBtn first and then turns on a single group, so only the group from the
 * latest call stays visible. The enum overload and the int overload choose the same groups: item
 * ids 2, 1 and 0 select coins, diamonds and RMB, and 30 to 33 select fragments. A value that
 * matches no case leaves every group hidden, including the text group.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCostBtn : MonoBehaviour {
    public Transform costCoinsTF;
    public Text costCoinsNum;
    public Transform costDiamondTF;
    public Text costDiamondNum;
    public Transform costRMBTF;
    public SpriteNumber costRMBNum;
    public Transform costDebrisTF;  //碎片
    public Image debrisImg;
    public Text costDebrisNum;
    public Text costTX;

    /// <summary>
    /// Coin, diamond and RMB cases null-check each of their references. The fragment cases
    /// null-check only the container, so debrisImg and costDebrisNum need to be assigned before any
    /// fragment type is shown.
    /// </summary>
    public void setShowBtn(PayTypeEnum costtype, int costnum)
    {
        hideBtn();
        switch (costtype)
        {
            case PayTypeEnum.Coin:
                if (costCoinsTF != null)
                {
                    costCoinsTF.gameObject.SetActive(true);
                }
                if (costCoinsNum != null)
                {
                    costCoinsNum.text = costnum.ToString();
                }
                break;
            case PayTypeEnum.Diamond:
                if (costDiamondTF != null)
                {
                    costDiamondTF.gameObject.SetActive(true);
                }
                if (costDiamondNum != null)
                {
                    costDiamondNum.text = costnum.ToString();
                }
                break;
            case PayTypeEnum.RMB:
                if (costRMBTF != null)
                {
                    costRMBTF.gameObject.SetActive(true);
                }
                if (costRMBNum != null)
                {
                    // RMB is drawn with sprite digits through SpriteNumber rather than a Text, so
                    // it is set with setNumber instead of a string.
                    costRMBNum.setNumber(costnum);
                }
                break;
            case PayTypeEnum.SuiPian_RoleT_3:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                // Role T types use tankDebrisImg and role P types use planeDebrisImg. Level 3
                // reads index 2 and level 4 reads index 3, so each array needs at least four
                // entries.
                debrisImg.sprite = Constant.self.tankDebrisImg[2];
                costDebrisNum.text = costnum.ToString();
                break;
            case PayTypeEnum.SuiPian_RoleT_4:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                debrisImg.sprite = Constant.self.tankDebrisImg[3];
                costDebrisNum.text = costnum.ToString();
                break;
            case PayTypeEnum.SuiPian_RoleP_3:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                debrisImg.sprite = Constant.self.planeDebrisImg[2];
                costDebrisNum.text = costnum.ToString();
                break;
            case PayTypeEnum.SuiPian_RoleP_4:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                debrisImg.sprite = Constant.self.planeDebrisImg[3];
                costDebrisNum.text = costnum.ToString();
                break;
        }
    }
    /// <summary>
    /// Same display as the enum overload, keyed by raw item id. Case 2 is coins, 1 is diamonds and
    /// 0 is RMB. Cases 30 to 33 match SuiPian_RoleT_3, SuiPian_RoleT_4, SuiPian_RoleP_3 and
    /// SuiPian_RoleP_4 in that order.
    /// </summary>
    public void setShowBtn(int itemId, int costnum)
    {
        hideBtn();
        switch (itemId)
        {
            case 2:
                if (costCoinsTF != null)
                {
                    costCoinsTF.gameObject.SetActive(true);
                }
                if (costCoinsNum != null)
                {
                    costCoinsNum.text = costnum.ToString();
                }
                break;
            case 1:
                if (costDiamondTF != null)
                {
                    costDiamondTF.gameObject.SetActive(true);
                }
                if (costDiamondNum != null)
                {
                    costDiamondNum.text = costnum.ToString();
                }
                break;

            case 0:
                if (costRMBTF != null)
                {
                    costRMBTF.gameObject.SetActive(true);
                }
                if (costRMBNum != null)
                {
                    costRMBNum.setNumber(costnum);
                }
                break;
            //碎片
            case 30:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                // Ids 30 and 31 use tank fragment sprites at indexes 2 and 3. Ids 32 and 33 below
                // use plane fragment sprites at the same indexes.
                debrisImg.sprite = Constant.self.tankDebrisImg[2];
                costDebrisNum.text = costnum.ToString();
                break;
            case 31:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                debrisImg.sprite = Constant.self.tankDebrisImg[3];
                costDebrisNum.text = costnum.ToString();
                break; case 32:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                debrisImg.sprite = Constant.self.planeDebrisImg[2];
                costDebrisNum.text = costnum.ToString();
                break;
            case 33:
                if (costDebrisTF != null)
                {
                    costDebrisTF.gameObject.SetActive(true);
                }
                debrisImg.sprite = Constant.self.planeDebrisImg[3];
                costDebrisNum.text = costnum.ToString();
                break;
        }
    }

    /// <summary>
    /// Replaces any icon price with plain text. costTX is tested through Unity's object truth
    /// check, so an unassigned or destroyed Text is skipped.
    /// </summary>
    public void SetCostText(string tx)
    {
       
        hideBtn();
        if (costTX)
        {
            costTX.gameObject.SetActive(true);
            costTX.text = tx;
        }
    }

    /// <summary>
    /// Only deactivates the groups. Earlier numbers and sprites stay in place until the next
    /// setShowBtn call overwrites them.
    /// </summary>
    private void hideBtn()
    {
        if (costCoinsTF != null)
        {
            costCoinsTF.gameObject.SetActive(false);
        }
        if (costDiamondTF != null)
        {
            costDiamondTF.gameObject.SetActive(false);
        }
        if (costRMBTF != null)
        {
            costRMBTF.gameObject.SetActive(false);
        }
        if (costDebrisTF != null)
        {
            costDebrisTF.gameObject.SetActive(false);
        }
        if (costTX)
        {
            costTX.gameObject.SetActive(false);
        }
    }
	
}
