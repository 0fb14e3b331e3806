// Stand-in for the publisher's SDK account, channel, server, analytics and rank services: offline, every channel flag false.
using System;
using System.Collections.Generic;

public class LAldenia
{
    // Offline the SDK is ready at once: a handler added to OnInit runs as it is added.
    public static event Action OnInit { add { value?.Invoke(); } remove { } }
    public static event Action<bool> OnChannelLoginListener;

    static LAldenia instance;
    public static LAldenia Instance { get { return instance ?? (instance = new LAldenia()); } }

    public bool IsHaveInternet { get { return false; } }
    public string UID { get { return ""; } }
    public string NickName { get { return ""; } }
    public bool IsNicknameMofifed { get { return false; } }
    public readonly LLogSender logSender = new LLogSender();

    // The game's callback object (DefaultSDKInfImpl), kept as handed over.
    public LSDKInf sdkInf { get; private set; }
    public void RegisterSDKInf(LSDKInf inf) { sdkInf = inf; }

    public string getChannelID() { return ""; }
    public void OpenKefu() { }
    public void UpdateNickName(string nickName, string password, Action<bool, string> callback) { if (callback != null) callback(false, ""); }
    public void GetCDKeyData(string cdKey, Action<bool, string> callback) { if (callback != null) callback(false, ""); }
    public void GameArchive(string data, Action<bool, string> callback) { if (callback != null) callback(false, ""); }
    public void GetAdPage() { }
    public void OpenWebPage(string url, string title) { }
    public void OpenOnlineChatRoom(int vipLevel) { }
    public void ShowMailDialog(string type) { }
    public void SetMailCountListener(Action<int> listener) { }
    public bool ShowActivityPage(bool force) { return false; }
    public void ShowInitAdBuyPosition(int position) { }
    public void ShowSDKRank(string type) { }
    public void CallCommonMethod(string method, Dictionary<string, string> param, Action<string> callback) { }
}

// Sends nothing.
public class LLogSender
{
    public void sendPlayLog(bool win, int reviveNum, float distance, float extra, int seconds, int coins) { }
    public void sendConsumeLog(int count, int itemId, LogData log) { }
    public void SendPageLog(bool isPage, string topPage, string pageName, string remark) { }
}

// Implemented by the game's DefaultSDKInfImpl.
public interface LSDKInf
{
    bool ChangeItemCount(int itemId, int count, bool isBasicDataAlreadyChanged);
    int GetGameLevel(bool isMaxLevel);
    void OpenLevel(int levelCount, LOpenLevelType type);
    void ShowAlertTip(string tip);
    void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged);
    string getPackageData();
    void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float money, Action<bool> callback);
    void RegisterItemCountChanged(Action<int, int, LogData> callback);
    void OnGotServerItemReward(string serverData);
}

public enum LOpenLevelType { Default, BackUp, All }

public enum LGameChannel { Default, WellazoNorthChina, AnZhi }

// Server parameters: the defaults, except monthGiftPriceRange, which the game parses as "min,max".
public static class LBaseData
{
    public static LGameChannel gameChannel { get { return LGameChannel.Default; } }
    public static bool GetServerParamB(string key, bool defaultValue) { return defaultValue; }
    public static string GetServerParamS(string key, string defaultValue) { return key == "monthGiftPriceRange" ? "0,0" : defaultValue; }
}

namespace LSDK
{
    public static class LChannelID
    {
        public static bool IsOppo { get { return false; } }
        public static bool Is4399 { get { return false; } }
        public static bool IsHuawei { get { return false; } }
        public static bool IsVIVO { get { return false; } }
        public static bool IsCM { get { return false; } }
        public static bool IsCU { get { return false; } }
        public static bool IsCMMM { get { return false; } }
        public static bool IsCT { get { return false; } }
    }
}

public class LPayment
{
    public static LPayment Instance { get; } = new LPayment();
    public readonly LPaySDK paySDK = new LPaySDK();
}

// SIM-operator detection: none.
public class LPaySDK
{
    public bool IsCMCard { get { return false; } }
    public bool IsCUCard { get { return false; } }
    public bool IsCTCard { get { return false; } }
}

public class LSDKManager
{
    public static LSDKManager Instance { get; } = new LSDKManager();
    public readonly LSDKInstance sdkInstance = new LSDKInstance();
}

public class LSDKInstance
{
    public void OnGamePause() { }
}

public class LLogPageManager
{
    public static LLogPageManager Instance { get; } = new LLogPageManager();
    public int TopPageId { get { return 0; } }
}

// No rank offline: the callback never fires.
public static class LRank
{
    public static void GetGameRank(Action<LRankData> callback) { }
}

public class LRankData
{
    public string overTime;
    public int userCount;
    public string imageUrl;
    public LRankUser mSelf;
    public List<LRankUser> rankUsers;
}

public class LRankUser
{
    public void LogShow() { }
}
