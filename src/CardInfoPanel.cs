/*
 * Shows one card's icon, name, description and two reward counts, and pages left or right through
 * all card IDs with wraparound. The card shown comes from the static curCardId and curCardIndex,
 * which a caller sets. Each enable reloads the ID list and refreshes the view. While open, the
 * panel pushes a close action onto UiMgr's PanelAction list and pops the last entry when disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



public class CardInfoPanel : MonoBehaviour {
	public const string PanelName = "CardInfoPanel";

    #region UI show
    [CNName("卡片图标UI")]
    public Image cardIconUI;                   //卡片图标
    [CNName("卡片奖励图标UI")]
    public Image cardRewardIconUI;            //卡片奖励图标
    [CNName("卡片名称UI")]
    public Text cardNameUI;                    //卡片名称
    [CNName("卡片奖励金币数量UI")]
    public Text cardRewardCoinNumUI;    //卡片奖励金币数量
    [CNName("卡片奖励钻石数量UI")]
    public Text cardRewardDiaNumUI;    //卡片奖励钻石数量
    [CNName("卡片信息UI")]
    public Text cardInfoUI;                    //卡片信息

    #endregion

    #region Data

    List<int> cardIDList = new List<int>();
    public static int curCardId;
    public static int curCardIndex;

    #endregion

    #region Test
    void Start() {
		
	}
	#endregion
	
	void OnEnable(){
        UiMgr.self.PanelAction.Add(delegate { ClosePanel(); });
        cardIDList = MyDataSup.GetCardIdList(UDataSupport.Instance);
        UpdateCardInfo();
    }
    void OnDisable()
    {
        // Removes only the last entry, on the assumption that this panel's action is still on top.
        if (UiMgr.self.PanelAction.Count > 0)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    private void UpdateCardInfo()
    {
        cardIconUI.sprite = UiMgr.self.GetCardIcon(MyDataSup.GetCardIconName(UDataSupport.Instance, curCardId));
        cardNameUI.text = MyDataSup.GetCardName(UDataSupport.Instance, curCardId);       
        // Rewards are read by position: entry 0 fills the diamond text and entry 1 the coin text,
        // so each card needs at least two reward entries.
        cardRewardDiaNumUI.text = "X" + MyDataSup.GetCardRewardData(UDataSupport.Instance, curCardId)[0].rewardCount;
        cardRewardCoinNumUI.text = "X" + MyDataSup.GetCardRewardData(UDataSupport.Instance, curCardId)[1].rewardCount;
        cardInfoUI.text = MyDataSup.GetCardInfo(UDataSupport.Instance, curCardId);
    }

    #region UI事件
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void ClosePanel()
    {
        UiMgr.self.HidePanel(PanelName);
    }
    /// <summary>
    /// 按钮点击切换卡片详情
    /// </summary>
    public void MoveCheckCard(bool isLeft)
    {
        if (isLeft)
        {
            // Wraps at both ends: with 4 cards, moving left from index 0 gives 3, and moving right
            // from 3 gives 0.
            curCardIndex--;
            if (curCardIndex < 0)
            {
                curCardIndex = cardIDList.Count - 1;
            }
        }
        else
        {
            curCardIndex++;
            if (curCardIndex >= cardIDList.Count)
            {
                curCardIndex = 0;
            }
        }
        // The ID is always read back from the list, so curCardId stays in step with curCardIndex
        // after paging.
        curCardId = cardIDList[curCardIndex];
        UpdateCardInfo();
    }
    #endregion



}
