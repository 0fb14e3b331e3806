// Stand-in for the publisher's SDK billing: every real-money charge answers unpaid and grants nothing; prices come from Resources/LSDK/items.
using System;

public class Payment
{
    static Payment instance;
    public static Payment GetInstance { get { return instance ?? (instance = new Payment()); } }

    PayResultCode nextResult = PayResultCode.FAIL;

    // Test hook, called by tests only: the next CallBuyItemCharge answers `code` (once), then billing answers unpaid again.
    public void SetNextResultForTest(PayResultCode code) { nextResult = code; }

    // Answers at once; nothing is granted here (callers grant only on SUCCESS).
    public void CallBuyItemCharge(int itemId, Action<PayResult, int, int> callback, int forItemId, int count = 1, LPayReason reason = LPayReason.Default, bool showConfirm = false)
    {
        PayResultCode code = nextResult;
        nextResult = PayResultCode.FAIL;
        if (callback != null) callback(new PayResult { code = code }, code == PayResultCode.SUCCESS ? count : 0, 0);
    }

    // Its callers grant without checking the result, so it never calls back.
    public void CallChargeId(int chargeId, int count, Action<PayResultCode> callback) { }

    public bool GetIsSpecialUser() { return false; }
    public bool GetIsPaying() { return false; }

    public bool GetIsEnough(int itemId, int count)
    {
        LItem it = LItemManager.Instance.GetItem(itemId);
        return it != null && it.Count >= count;
    }

    public string GetAbout() { return ""; }
    public string GetHelp() { return ""; }
    public bool HaveMoreGame() { return false; }
    public void ShowMoreGame() { }
    public void InitOperator(bool show) { }
    public void ExitGame() { }
}

public static class PaymentConfig
{
    static LPayItem Find(int itemId)
    {
        foreach (LPayItem p in LSDKTables.Charges) if (p.itemId == itemId) return p;
        return null;
    }

    // Never null: an item without a charge line prices at 0 and lists itself as the reward.
    public static LPayItem GetPayConfigItem(int itemId, int count = 1, DealPayReason reason = DealPayReason.BUY, bool flag = false)
    {
        return Find(itemId) ?? new LPayItem(0, itemId, 0f, new[] { new LPayReward { itemId = itemId, count = count } });
    }

    public static LPayItem GetPayConfigItem(int itemId, DealPayReason reason) { return GetPayConfigItem(itemId, 1, reason); }

    // Delivery belongs to the SDK after a real payment; offline it grants nothing.
    public static void GetItemGift(int itemId, int count = 1, bool show = true) { }

    // Server / CD-key reward delivery: none offline.
    public static string GetItemBuyBack(int type, int value) { return ""; }

    public static LChargeInfo GetCharge(int chargeId)
    {
        foreach (LPayItem p in LSDKTables.Charges)
            if (p.chargeId == chargeId)
            {
                LItem it = LItemManager.Instance.GetItem(p.itemId);
                return new LChargeInfo { money = p.priceInRMB, desc = it != null ? it.name : "" };
            }
        return null;
    }
}

public class LPayItem
{
    internal readonly int chargeId, itemId;
    public float priceInRMB;
    readonly LPayReward[] rewards;

    internal LPayItem(int chargeId, int itemId, float priceInRMB, LPayReward[] rewards)
    {
        this.chargeId = chargeId; this.itemId = itemId; this.priceInRMB = priceInRMB; this.rewards = rewards;
    }

    public LPayReward[] GetRewards() { return rewards; }
}

public class LPayReward
{
    public int itemId;
    public int count;
}

public class LChargeInfo
{
    public float money;
    public string desc;
}

public class PayResult
{
    public PayResultCode code;
}

public enum PayResultCode
{
    SUCCESS = 0,
    Success = SUCCESS,
    success = SUCCESS,
    支付成功 = SUCCESS,
    取消支付 = 1,
    FAIL = 2,
}

// Unknown = 0 and BUY = 1, so the game's (LPayReason)1 reads as BUY.
public enum LPayReason
{
    Unknown, BUY, ANa, BasePrice, Default, Huang, Luck, P_RoleOp, PayRoleFetter, PromotionPayment, RmPurchaseItem, UseItemToItem, buyitem, 付费直购,
}

public enum DealPayReason
{
    BUY, BuyRole, Event_Exchange, LessPurchase, OpenGift, PromotionPayment, RoleBuy, RoleCost, STORE_BUY_MONEY, buyitem, stationBuyRole, 购买成就物品,
}

public class LogData
{
    public static LogData Get(LPayReason reason, int itemId, int count = 1, int pageId = -1) { return new LogData(); }
}
