/*
 * Game-side implementation of the LSDKInf callbacks that the SDK calls to change item counts, read
 * and open levels, show tips, supply package data and confirm purchases. ChangeItemCount first
 * shows the gift and refreshes the UI, and both item methods skip the local LItemManager sync when
 * the SDK reports that the base data has already changed.
 */
using UnityEngine;
using LSDK;

public class DefaultSDKInfImpl : LSDKInf
{

    #region LSDKInf implementation
    public bool ChangeItemCount(int itemId, int count, bool isBasicDataAlreadyChanged)
    {

        PaymentConfig.GetItemGift(itemId, count, false);//显示到前端

        Data.self.ShowUpdateUI();  //刷新UI

        // Returning here keeps SynchronizeItem from running on data the SDK has already updated.
        if (isBasicDataAlreadyChanged) //如果基础表处理了.
        {
            Debug.LogError("基础表已经处理完成了，不需要同步基础表-----2016.12.8");
            return true;
        }
        LItemManager.Instance.SynchronizeItem(itemId, count + 1, 1);
        return true;
    }

    public int GetGameLevel(bool isMaxLevel)
    {
        // Returns the highest level from the GameLevel item count, the selected chapter while a
        // game runs, or -9999 when neither applies.
        if (isMaxLevel == true)
        {
            return LItemManager.Instance.GetItem(ItemID.GameLevel).Count;
        }
        if (Data.self.beGameRunning == true)
        {
            return Data.self.selectChapterI;
        }

        return -9999;//未知关卡场景
    }

    /// <summary>
    /// 用于应对手机升级、关卡时修改了关卡
    /// </summary>
    public void OpenLevel(int levelCount, LOpenLevelType type)
    {
        // Default and BackUp unlock up to levelCount, All unlocks Data.ChapterMaxNum, and any
        // other type does nothing.
        switch (type)
        {
            case LOpenLevelType.Default:      //默认这么处理
            case LOpenLevelType.BackUp:
                GameDataSave.AddPassChapterI(levelCount, true);  //在游戏中的可能会存在问题,在当前的关卡直接跳转
                break;
            case LOpenLevelType.All:

                GameDataSave.AddPassChapterI(Data.ChapterMaxNum, true);
                break;
        }
    }

    public void ShowAlertTip(string tip)
    {

        // Each non-empty line becomes its own tip, so "a\n\nb" gives two tips.
        string[] strArr = tip.Split('\n');

        for (int i = 0; i < strArr.Length; i++)
        {
            if (!string.IsNullOrEmpty(strArr[i]))
            {
                UiMgr.self.panelShowTips.ShowWordTips(strArr[i]);
            }
        }
    }

    public void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged)
    {
        if (isBasicDataAlreadyChanged) //如果基础表处理了.
        {
            Debug.LogError("基础表已经处理完成了，不需要同步基础表");
            return;
        }

        LItemManager.Instance.SynchronizeItem(itemId, 1, 1);
    }

    public string getPackageData()
    {
        return LItemManager.Instance.GetItemDataString();
    }
    #endregion


    #region Payment implementation
    public void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float moeny, System.Action<bool> callback)
    {

        int type = 0;

        // Only itemId picks the panel: item 2 opens type 51, any other item opens type 53.
        if (itemId == 2)
        {
            type = 51;
        }
        else
        {
            type = 53;
        }
        PanelRMBTips.OpenPanel(type, itemId, null, false);
    }
    #endregion

    public void RegisterItemCountChanged(System.Action<int, int, LogData> callback)
    {
        // Each call adds a listener that forwards the item ID and count, with null LogData.
        LGameEventDispatcher.addListener("LItemCountChangeEvent", (sender, e) =>
        {
            LItemCountChangeEvent evt = (LItemCountChangeEvent)e;

            if (callback != null) callback(evt.itemId, evt.nums, null);
        });
    }

    public void OnGotServerItemReward(string serverData)
    {
        Debug.Log("获取到服务器的奖励信息:" + serverData);
    }
}
