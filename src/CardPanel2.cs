/*
 * Shows a circular carousel of five card slots centred on CurShowCardID. The player rotates it
 * with arrow buttons or horizontal drags, claims a card's reward, or taps the centre card to open
 * its details. Card IDs run from minCardID to maxCardID and wrap at both ends. GetShowCardIdList
 * derives the five IDs around the current one, and ShowCardListUI paints each slot's sprite,
 * reward tag and grey-out, then the reward area. A rotation tweens every slot to its neighbour's
 * position, moves the slot leaving one edge to the far side and reorders cardUI so indices match
 * screen positions again. It also blocks clicks until shortly after the tweens end.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class CardPanel2 : MonoBehaviour
{

    #region unity初始设置
    public const string PanelName = "CardPanel2";

    /// <summary>
    /// Static so other code can set the centred card before the panel is enabled; OnEnable builds
    /// the view from it.
    /// </summary>
    public static int CurShowCardID;                                                        //当前显示的Card UI ID       

    /// <summary>
    /// 卡片UI是否可以点击
    /// </summary>
    bool isCanClick;

    /// <summary>
    /// Expected to hold five slots ordered left to right on screen, since cardIDList, ScanleCard
    /// and ShowMoveInCard all use slot indices 0 to 4. BtnArrow reorders it in place through
    /// MoveUIList.
    /// </summary>
    [HeaderAttribute("显示卡片UI列表")]
    public List<CardItmeUI> cardUI;

    [System.Serializable]
    public class CardItmeUI
    {
        [CNName("卡片本身")]
        public GameObject cardItemUI;               //卡片的ui

        [CNName("卡片图标")]
        public Image cardImgUI;                     //卡片图标UI

        [CNName("卡片等级标志")]
        public Image cardLevelUI;

        [CNName("卡片是否领取奖励标志")]
        public GameObject cardHaveTagUI;               //卡片领取了的标志

        /// <summary>
        /// SetCardHaveUI tints each image here: white for an owned card, grey otherwise.
        /// </summary>
        [CNName("所有的Image")]
        public Image[] cardAllImg;                   //所有的图片，用来置灰
    }


    [CNName("奖励钻石数量")]
    public Text diaCountUI;                     //领取卡片奖励的钻石数量
    [CNName("奖励金币数量")]
    public Text coinCountUI;                     //领取卡片奖励的金币数量
    [CNName("领取奖励按钮")]
    public GameObject rewardBtn;                //领取按钮

    /// <summary>
    /// Also the duration of the scale tweens in ScanleCard, so moving and scaling end together.
    /// </summary>
    [CNName("卡片移动时间(越小越快)")]
    public float cardMoveTime;                   //卡片移动的时间
    [CNName("提示红点")]
    public GameObject redPoint;                 //卡片提示红点

    /// <summary>
    /// 最大卡片的ID
    /// </summary>
    int maxCardID;

    /// <summary>
    /// 最小卡片的ID
    /// </summary>
    int minCardID;
    
    /// <summary>
    /// 当前移动的卡片在第几个位置上
    /// </summary>
    int curMoveIndex;
    /// <summary>
    /// Slot index, 0 or 4, that ShowMoveInCard last refilled.
    /// </summary>
    int recordMoveInPos;

    /// <summary>
    /// 需要显示的卡片的五个ID，根据上下一位卡片获得显示的五个卡片
    /// </summary>
    int[] cardIDList = new int[5];

    /// <summary>
    /// 需要显示的卡片的奖励信息
    /// </summary>
    List<CardDataManager.CardRward> cardRewardList = new List<CardDataManager.CardRward>();

    /// <summary>
    /// 存储移动卡片的位置，用于卡片队列的顺序切换
    /// </summary>
    List<float> temPos = new List<float>();

    /// <summary>
    /// 存储当前卡片UI的列表，用于卡片队列顺序切换
    /// </summary>
    List<CardItmeUI> temCardUIList = new List<CardItmeUI>();

    /// <summary>
    /// U储存－ＵＩ数据
    /// </summary>
    UDataSupport udataSp;

    #endregion

    #region 滑动
    /// <summary>
    /// Pointer x at drag start, compared in EndDrag to choose the rotation direction.
    /// </summary>
    float recordMouseDownX;
    /// <summary>
    /// True between BeginDrag and EndDrag, so ShowCardInfo ignores taps that belong to a drag.
    /// </summary>
    bool isSlider;
    /// <summary>
    /// Left and right screen x bounds, set once in Awake; a tap between them opens the detail
    /// panel.
    /// </summary>
    float[] centrePoints = new float[2];

    #endregion


    void Awake()
    {
        udataSp = UDataSupport.Instance;
        maxCardID = MyDataSup.GetCardMaxID(udataSp);
        minCardID = MyDataSup.GetCardMinID(udataSp);
        // The ID range and the tap band are cached once here and are not refreshed later.
        GetCentrePoint();
    }

    void Update()
    {
       
    }

    void OnEnable()
    {
        WDebug.WLog("打开卡片界面");
        isCanClick = true;
        // Pushes a close callback; OnDisable pops the last entry, so panels are expected to close
        // in reverse order of opening.
        UiMgr.self.PanelAction.Add(delegate { ClosePanel(); });
        
        GetShowCardIdList();
        ShowCardListUI();
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        StopAllCoroutines();
    }
    /// <summary>
    /// 显示卡片列表
    /// </summary>
    private void ShowCardListUI(int startPos=0,int endPos=5)
    {
        // startPos and endPos choose which slots to repaint, and the defaults repaint all five.
        // After a rotation, the tween callback repaints only some slots, because ShowMoveInCard
        // has already painted the incoming edge slot.
        for (int i = startPos; i < endPos; i++)
        {
            cardUI[i].cardImgUI.sprite = UiMgr.self.GetCardIcon(MyDataSup.GetCardIconName(udataSp, cardIDList[i]));
            // The tag shows whether the reward has been claimed, while the grey-out shows whether
            // the card is owned.
            cardUI[i].cardHaveTagUI.SetActive(MyDataSup.GetCardData(udataSp, cardIDList[i]).IsGetReward);
            SetCardHaveUI(i, MyDataSup.GetCardData(udataSp, cardIDList[i]).IsGet);
        }
        ShowRewardUI();
    }

    /// <summary>
    /// 获得需要显示的卡片ID集合
    /// </summary>
    private void GetShowCardIdList()
    {
        // With min 1, max 10 and CurShowCardID 1, the slots become 9, 10, 1, 2, 3. With
        // CurShowCardID 10 they are 8, 9, 10, 1, 2. This assumes contiguous IDs; with fewer than
        // five cards, one ID fills several slots.
        cardIDList[2] = CurShowCardID;
        cardIDList[1] = CurShowCardID - 1 < minCardID ? maxCardID : CurShowCardID - 1;
        cardIDList[3] = CurShowCardID + 1 > maxCardID ? minCardID : CurShowCardID + 1;
        cardIDList[4] = cardIDList[3] + 1 > maxCardID ? minCardID : cardIDList[3] + 1;
        cardIDList[0] = cardIDList[1] - 1 < minCardID ? maxCardID : cardIDList[1] - 1;

    }

    /// <summary>
    /// 置灰
    /// </summary>
    private void SetCardHaveUI(int pos,bool isGet)
    {
        // Applies the same colour to every image of one slot.
        for (int i = 0; i < cardUI[pos].cardAllImg.Length; i++)
        {
            cardUI[pos].cardAllImg[i].color = isGet ? Color.white : Color.gray;
        }
    }

    /// <summary>
    ///放大卡片 旋转的时候调用
    /// </summary>
    /// <param name="posIndex">卡片的坐标</param>
    /// <param name="isLeft">往左还是往右旋转</param>
    private void ScanleCard(int posIndex, bool isLeft)
    {
        // Each slot gets the scale of the position it is moving into. Rotating right, slot 1
        // becomes the centre and grows to 2, slots 0 and 2 become neighbours at 1.5, and slot 3
        // reaches the edge at 1. Rotating left mirrors this. The wrapping slot is never passed in
        // and keeps its edge scale of 1.
        if (!isLeft)
        {
            if (posIndex == 0 || posIndex == 2)
            {
                cardUI[posIndex].cardItemUI.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), cardMoveTime);         
            }
            else if (posIndex == 1)
            {
                cardUI[posIndex].cardItemUI.transform.DOScale(new Vector3(2.0f, 2.0f, 2.0f), cardMoveTime);        
            }
            else if (posIndex == 3)
            {
                cardUI[posIndex].cardItemUI.transform.DOScale(Vector3.one, cardMoveTime);              
            }
        }
        else
        {
            if (posIndex == 2 || posIndex == 4)
            {
                cardUI[posIndex].cardItemUI.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), cardMoveTime);
            }
            else if (posIndex == 1)
            {
                cardUI[posIndex].cardItemUI.transform.DOScale(Vector3.one, cardMoveTime);
            }
            else if (posIndex == 3)
            {
                cardUI[posIndex].cardItemUI.transform.DOScale(new Vector3(2.0f, 2.0f, 2.0f), cardMoveTime);
            }
        }
    }
    /// <summary>
    /// 重整卡片UI列表（因为卡片是循环滚动的，所以移动后就要更换位置到对应的卡片队列中）
    /// </summary>
    private void MoveUIList(bool isMoveLeft)
    {
        // Rotates the list to match the movement. Moving right turns [A,B,C,D,E] into [E,A,B,C,D];
        // moving left turns it into [B,C,D,E,A].
        temCardUIList.Clear();
        for (int i = 0; i < cardUI.Count; i++)
        {
            temCardUIList.Add(cardUI[i]);
        }
        if (!isMoveLeft)
        {
            for (int i = 0; i < cardUI.Count; i++)
            {
                cardUI[i] = (i != 0) ? temCardUIList[i - 1] : temCardUIList[cardUI.Count - 1];
            }
        }
        else
        {
            for (int i = 0; i < cardUI.Count; i++)
            {
                cardUI[i] = (i != cardUI.Count - 1) ? temCardUIList[i + 1] : temCardUIList[0];
            }
        }
    }
    /// <summary>
    /// 显示卡片奖励UI
    /// </summary>
    private void ShowRewardUI()
    {
        //显示领取奖励按钮
        rewardBtn.SetActive(MyDataSup.GetCardData(udataSp, CurShowCardID).IsGet && !MyDataSup.GetCardData(udataSp, CurShowCardID).IsGetReward);
        //显示卡片奖励
        cardRewardList = MyDataSup.GetCardRewardData(udataSp, CurShowCardID);
        diaCountUI.text = "X" + cardRewardList[0].rewardCount;
        coinCountUI.text = "X" + cardRewardList[1].rewardCount;
        ShowRedpoint();
    }

    #region UI事件监听

    /// <summary>
    /// 按钮左右旋转卡片 
    /// </summary>
    /// <param name="isLeft">向左或者向右</param>
    public void BtnArrow(bool isLeft)
    {
        if (!isCanClick)
        {
            return;
        }
        // Hidden during the rotation; ShowRewardUI, reached through ShowCardListUI in the tween
        // callback, shows it again when the new centre card qualifies.
        rewardBtn.SetActive(false);
        // Records each slot's current world x, so every slot can tween to its neighbour's old
        // position.
        temPos.Clear();
        for (int i = 0; i < cardUI.Count; i++)
        {
            temPos.Add(cardUI[i].cardItemUI.transform.position.x);
        }         
        // Blocks further arrows, drag rotations and closing until 0.1 s after the wrapping slot's
        // tween completes.
        isCanClick = false;
        if (!isLeft)
        {
            // Cards move right here, so the centre shows the previous ID, wrapping from minCardID
            // to maxCardID.
            CurShowCardID--;
            if (CurShowCardID < minCardID)
            {
                CurShowCardID = maxCardID;
            }
            for (int i = 0; i < cardUI.Count; i++)
            {
                if (i != cardUI.Count - 1)
                {
                    cardUI[i].cardItemUI.transform.DOMoveX(temPos[i+1], cardMoveTime);
                    ScanleCard(i, false);
                }
                else
                {
                    // The rightmost slot jumps 10 world units left of the leftmost position, then
                    // slides into position 0, so the wrapped card enters from the left.
                    cardUI[i].cardItemUI.transform.position =new Vector3(temPos[0] - 10,  cardUI[i].cardItemUI.transform.position.y,  cardUI[i].cardItemUI.transform.position.z);
                    cardUI[i].cardItemUI.transform.DOMoveX(temPos[0], cardMoveTime).OnComplete(delegate
                    {
                        // Only the wrapping slot's tween has a callback; every tween shares
                        // cardMoveTime, so they end together.
                        Tool.SetCoroutine(this, () => isCanClick = true, 0.1f);
                        // Repaints slots 1 to 4 and the reward area; slot 0, which is entering,
                        // was already painted by ShowMoveInCard.
                        ShowCardListUI(1);
                    });
                }
            }
        }
        else
        {
            // Cards move left, so the centre shows the next ID, wrapping from maxCardID to
            // minCardID.
            CurShowCardID++;
            if (CurShowCardID > maxCardID)
            {
                CurShowCardID = minCardID;
            }
            for (int i = 0; i < cardUI.Count; i++)
            {
                if (i != 0)
                {
                    cardUI[i].cardItemUI.transform.DOMoveX(temPos[i - 1], cardMoveTime);
                    ScanleCard(i, true);
                }
                else
                {
                    cardUI[i].cardItemUI.transform.position = new Vector3(temPos[temPos.Count - 1] + 10, cardUI[i].cardItemUI.transform.position.y, cardUI[i].cardItemUI.transform.position.z);
                    cardUI[i].cardItemUI.transform.DOMoveX(temPos[temPos.Count - 1 ], cardMoveTime).OnComplete(delegate
                    {
                        Tool.SetCoroutine(this, () => isCanClick = true, 0.1f);
                        // Repaints slots 0 to 2 and the reward area; slot 4, which is entering,
                        // was already painted by ShowMoveInCard.
                        ShowCardListUI(0, 3);
                    });

                }
            }
        }
        // Runs right after the tweens start, so the callbacks later repaint using the reordered
        // list and the recomputed IDs.
        MoveUIList(isLeft);
        GetShowCardIdList();
        ShowMoveInCard(isLeft);
    }

    /// <summary>
    /// 显示即将到来的卡片图标
    /// </summary>
    private void ShowMoveInCard(bool isLeft)
    {
        // The entering slot is index 4 when cards move left, because the wrapped slot arrives at
        // the right, and index 0 otherwise.
        recordMoveInPos = isLeft ? 4 : 0;
        cardUI[recordMoveInPos].cardImgUI.sprite = UiMgr.self.GetCardIcon(MyDataSup.GetCardIconName(udataSp, cardIDList[recordMoveInPos]));
        cardUI[recordMoveInPos].cardHaveTagUI.SetActive(MyDataSup.GetCardData(udataSp, cardIDList[recordMoveInPos]).IsGetReward);
        SetCardHaveUI(recordMoveInPos, MyDataSup.GetCardData(udataSp, cardIDList[recordMoveInPos]).IsGet);
    }

    /// <summary>
    /// 卡片界面关闭
    /// </summary>
    public void ClosePanel()
    {
        WDebug.WLog("卡片界面关闭界面");
        // Closing is refused while a rotation is in progress; after hiding, the tank selection
        // panel is reopened.
        if (isCanClick)
        {
            UiMgr.self.HidePanel(PanelName);
            PanelSelectTank.OpenPanel(false, false, false, false);
        }
    }

    /// <summary>
    /// 卡片界面信息打开
    /// </summary>
    public void ShowCardInfo()
    {
        if (isSlider)
        {
            return;
        }
        // Only taps inside the centre band count, so side cards never open details.
        if (Input.mousePosition.x < centrePoints[0] || Input.mousePosition.x > centrePoints[1])
        {
            return;
        }
        // The callback passes the centred card through CardInfoPanel's static fields. The index is
        // the card's position in the full ID list, or -1 when the list does not contain it.
        UiMgr.self.OpenPanel("CardInfoPanel", delegate 
        {
            CardInfoPanel.curCardId = CurShowCardID;
            CardInfoPanel.curCardIndex = MyDataSup.GetCardIdList(udataSp).IndexOf(CurShowCardID);
        });
    }
    /// <summary>
    /// 显示红点
    /// </summary>
    void ShowRedpoint()
    {
        // The dot shows whenever GetNotRewardCard returns anything but zero.
        redPoint.SetActive(MyDataSup.GetNotRewardCard(udataSp) != 0);
    }
    /// <summary>
    /// 领取卡片奖励
    /// </summary>
    public void GetCardReward()
    {      
        List<CardDataManager.CardRward> temRewardList = MyDataSup.GetCardRewardData(udataSp, CurShowCardID);

        int i;
        // Grants every reward entry; the card is marked as claimed inside the loop, once per
        // entry.
        for (i = 0; i < temRewardList.Count; i++)
        {
            LItemManager.Instance.AddItem(temRewardList[i].rewardID, temRewardList[i].rewardCount);
            MyDataSup.SetGetCardReward(udataSp, CurShowCardID);
        }

        GetShowCardIdList();
        ShowCardListUI(0, 5);

        // Index 1 is shown as coins and index 0 as diamonds, the same order ShowRewardUI uses.
        UiMgr.self.panelShowTips.ShowWordTips("恭喜获得金币+" + temRewardList[1].rewardCount + "钻石+" + temRewardList[0].rewardCount);
    }
    #endregion

    #region 滑动事件
    public void BeginDrag()
    { 
        isSlider = true;
        recordMouseDownX = Input.mousePosition.x;
    }

    public void EndDrag()
    {
        isSlider = false;
        // A pointer that ends further left rotates with isLeft true: start 500 and end 300 gives
        // 200. Zero movement rotates nothing.
        if (recordMouseDownX - Input.mousePosition.x > 0)
        {
            BtnArrow(true);
        }
        else if (recordMouseDownX - Input.mousePosition.x < 0)
        {
            BtnArrow(false);
        }
    }
    #endregion

    #region 卡片信息打开的位置
    /// <summary>
    /// 根据屏幕大小获得点击打开卡片信息位置
    /// （屏幕大小用代码一开始获得一次屏幕，调用次数比较多，多次调用性能浪费）
    /// </summary>
    void GetCentrePoint()
    {
        // The band is 300 pixels wide around half of Tool.GetScreen(false). If that call returns
        // 1080, taps between 390 and 690 count.
        centrePoints[0] = Tool.GetScreen(false) / 2 - 150;//150为缩放的UI宽度的一半除以2为中间位置
        centrePoints[1] = Tool.GetScreen(false) / 2 + 150;
    }
    #endregion

    /// <summary>
    /// 外界获得卡片
    /// </summary>
    public void GetCard(int cardId)
    {
        
        // Marks the card as owned, then rebuilds the IDs and repaints all five slots and the
        // reward area.
        MyDataSup.SetGetCard(udataSp, cardId);
        GetShowCardIdList();
        ShowCardListUI(0, 5);
    }


}
