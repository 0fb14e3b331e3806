/*
 * Shows a reward popup in one of two modes, chosen by the static isShowItem flag: a grid of item
 * icons with counts, or a single card that slides in. Callers fill the static data list through
 * GetRewardDataList and set isShowItem and curCardID before enabling the panel. OnEnable then
 * resets the widgets and draws the chosen mode. Item slots are built through UiMgr.CreatPackage,
 * whose callback records each new slot in rewardItemUIList, and more slots are built when the data
 * outnumbers them. ClosePanel hides the panel at once for items, or for the card only after a
 * move-and-shrink tween.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具奖励界面（新建类）
/// </summary>
public  class ItemRewardWindow : MonoBehaviour
{
    public const string PanelName = "ShowGet_Window";

    /// <summary>
    /// True selects the item grid and false the card view; it is read in OnEnable and again in
    /// ClosePanel.
    /// </summary>
    public static bool isShowItem = false;

    /// <summary>
    /// Card whose icon ShowCardUI loads through MyDataSup.GetCardIconName.
    /// </summary>
    public static int curCardID = 0;

    [CNName("显示物品父类")]
    public GameObject itemObj;

    [CNName("显示物品子类")]
    public GameObject itemChild;

    [Header("显示物品UI列表")]
    public List<RewardItemUI> rewardItemUIList;

    [CNName("显示卡片组件")]
    public GameObject cardObj;

    [CNName("卡片图标UI")]
    public Image cardIcon;

    [System.Serializable]
    public class RewardItemUI
    {
        [CNName("奖励子类组件")]
        public GameObject itemObj;

        [CNName("奖励数量UI")]
        public Text itemNumUI;

        [CNName("奖励图标UI")]
        public Image itemPicUI;
    }

    public struct GetRewardItem
    {
        public int rewardItemID;
        public int rewardItneCount;
    }

    /// <summary>
    /// Static because GetRewardDataList fills it before any window is enabled; all instances read
    /// the same list.
    /// </summary>
    private static List<GetRewardItem> RewardItemDataList = new List<GetRewardItem>(); 

    void Awake()
    {
        CreatItemUI();
    }

    void OnEnable()
    {
        // ResetUI clears isShowItem, so the flag is saved first and restored before ShowUI reads
        // it.
        var showItem = isShowItem;
        ResetUI();
        isShowItem = showItem;
        ShowUI();
    }

    /// <summary>
    /// 创造物体UI用来显示获得的物体
    /// </summary>
    private void CreatItemUI()
    {
        // ShowItemUI makes the same call with the current slot count and the shortfall in the
        // third and fourth positions.
        UiMgr.self.CreatPackage(itemChild, itemObj.transform, 0, 2, 5, 0.5f, 290, "Reward_", SuccessCallBack);
    }

    /// <summary>
    /// 创建物体成功的回调函数
    /// </summary>
    /// <param name="item"></param>
    /// <param name="posIndex"></param>
    private void SuccessCallBack(GameObject item, int posIndex)
    {
        var curItemClass = new RewardItemUI();

        curItemClass.itemObj = item;
        // Each slot must have children named itemCount and itemIcon carrying a Text and an Image;
        // the lookup depends on those exact names.
        curItemClass.itemNumUI = item.transform.Find("itemCount").GetComponent<Text>();
        curItemClass.itemPicUI = item.transform.Find("itemIcon").GetComponent<Image>();

        // This list is the only record of built slots; ShowItemUI compares its Count with the data
        // count.
        rewardItemUIList.Add(curItemClass);
    }

    /// <summary>
    /// 展示道具界面
    /// </summary>
    private void ShowUI()
    {

        if (isShowItem)
        {
            ShowItemUI();
        }
        else
        {
            ShowCardUI();
        }
    }

    void OnDisable()
    {
        ResetUI();
    }

    private void ShowItemUI()
    {
        var totalChildNum = rewardItemUIList.Count;
        var dataNum = RewardItemDataList.Count;
        itemObj.SetActive(true);
        //当子类不够显示的时候，继续创造子类
        if (dataNum <= totalChildNum)
        {
            // Example: with 3 data entries and 5 slots, slots 0 to 2 are shown and filled, and
            // slots 3 and 4 are hidden.
            for (var i = 0; i < rewardItemUIList.Count; i++)
            {
                rewardItemUIList[i].itemObj.SetActive(i <= dataNum - 1);
                if (i <= dataNum - 1)
                {
                    rewardItemUIList[i].itemNumUI.text = "X" + RewardItemDataList[i].rewardItneCount;
                    // The sprite name comes from the item definition looked up by rewardItemID.
                    rewardItemUIList[i].itemPicUI.sprite =
                        UiMgr.self.GetItemIcon(LItemManager.Instance.GetItem(RewardItemDataList[i].rewardItemID).spriteName);
                }
            }
        }
        else
        {
            // The recursive call relies on SuccessCallBack having already added the new slots, so
            // the count check takes the first branch on the second pass.
            UiMgr.self.CreatPackage(itemChild, itemObj.transform, totalChildNum, dataNum - totalChildNum, 5, 0.5f,
                290, "Reward_", SuccessCallBack);
            ShowItemUI();
        }
    }

    public void ClosePanel()
    {
        if (isShowItem)
        {
            UiMgr.self.HidePanel(PanelName);
        }
        else
        {
            // The card moves toward (-450, -250) and scales to zero over 1 second on unscaled
            // time; the panel is hidden only when the scale tween completes.
            cardObj.transform.DOLocalMove(new Vector3(-450, -250, 0), 1).SetUpdate(true);
            cardObj.transform.DOScale(Vector3.zero, 1).SetUpdate(true).OnComplete(() =>
            {
                UiMgr.self.HidePanel(PanelName);
            });
        }
    }

    private void ShowCardUI()
    {
        cardObj.SetActive(true);
        // From() starts the card 700 units along local X and eases it back to its current
        // position, which ResetUI set to zero.
        cardObj.transform.DOLocalMoveX(700, 0.5f).SetEase(Ease.OutBack).From().SetUpdate(true).OnComplete(() =>
        {
        });
        cardIcon.sprite = UiMgr.self.GetCardIcon(MyDataSup.GetCardIconName(UDataSupport.Instance, curCardID));
    }

    private void ResetUI()
    {
        
        // isShowItem is kept on enable and cleared on every disable, so callers must set it again
        // before each open.
        isShowItem = false;
        itemObj.SetActive(false);
        cardObj.SetActive(false);
        // Position and scale are restored because the close tweens leave the card moved and scaled
        // to zero.
        cardObj.transform.localPosition = Vector3.zero;
        cardObj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Only lists of CardDataManager.CardRward are converted; for any other T the list is just
    /// cleared. The cast goes through object because a generic T cannot be cast straight to a
    /// concrete type.
    /// </summary>
    public static void GetRewardDataList<T>(List<T> curItemList)
    {
        RewardItemDataList.Clear();

         if (typeof (T).Equals(typeof (CardDataManager.CardRward))) //显示翻卡界面的奖励
        {

            for (var i = 0; i < curItemList.Count; i++)
            {
                var curItem = (CardDataManager.CardRward) (object) curItemList[i];
                GetRewardItem singleItem;
                singleItem.rewardItemID = curItem.rewardID;
                singleItem.rewardItneCount = curItem.rewardCount;
                RewardItemDataList.Add(singleItem);
            }
        }
    }

}
