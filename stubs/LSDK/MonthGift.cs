// Stand-in for the publisher's SDK monthly-gift subscription: offline, no gift type, nothing bought, callbacks never fire.
using System;
using System.Collections.Generic;

public static class LMonthGiftManager
{
    public static MonthGiftTypeEnum MonthGiftType { get { return MonthGiftTypeEnum.NO; } }
    public static int MonthGiftPriceUse { get { return 0; } }
    public static MonthGiftStatusType MonthGiftStatus { get { return MonthGiftStatusType.None; } }
    public static bool GetIsMonthGiftHasBuy() { return false; }
    public static bool GetHasMonthGift() { return false; }
    public static void SetMonthGiftChargeId(MonthGiftTypeEnum type, int chargeId) { }
    public static void SetMonthGiftChargeId(MonthGiftTypeEnum type, List<int> chargeIds) { }
    public static void Initialize(Action<bool, bool> onReward, Action<MonthGiftCallbackParam> onCharge) { }
    public static void Register_CancelMontyCharge_ConfirmOriCharge_Callback(Action<MonthGiftCallOriChargeParam> callback) { }
    public static void OnBuyMonthGiftButtonClick() { }
}

public enum MonthGiftTypeEnum { NO, Daily, Once, CU_20000001 }

public enum MonthGiftStatusType { None, CanBuy, CanGetReward, HaveGetReward }

public class MonthGiftCallbackParam
{
    public bool isGiftCharge;
    public string title;
    public void OnPlayerCallback(bool confirm) { }
}

public class MonthGiftCallOriChargeParam
{
    public LChargeInfo monthCInfo, oriCInfo;
    public void OnPlayerCallback(bool confirm) { }
}
