/*
 * Holds editor-set debug and build switches in a persistent instance exposed through self. Awake
 * stores the instance, caps the frame rate at 30, and registers a default SDK implementation when
 * LAldenia raises OnInit. It also copies the three logging flags into WDebug. Start then acts on
 * showGift and beClearAllData.
 */
using UnityEngine;
using KV;

public class InitSet : MonoBehaviour {
    public static InitSet self;

	[CNName("清除存档")]
    public bool beClearAllData;
    [CNName("屏蔽教学")]
    public bool beCancleTeach;
    [CNName("屏蔽剧情对话")]
    public bool beCancleDialog;
    [CNName("任意关可玩")]
    public bool passAllChapter;
    [CNName("测试服务器开关")]
    public bool popUpPayment;
    [CNName("屏蔽试用角色")]
    public bool beUnTryRole;

    [CNName("测试弹特殊礼包")]
    public bool showGift;
    [KV.VisibilityWithBool("showGift", true)]
    public string showGiftStr;
	
	[CNName("屏蔽寻宝")]
    public bool BeDisappearLottery;

    public BuildChannnel buildChannel;

    [CNName("选择要打开的章节")]
    public int SetChapterI;
    public bool beCheckCD;
    [VisibilityWithBool("beCheckCD", true)]
    public string cdKey;
    public int LimitLuckNum;


    [CNName("是否允许普通打印")]
    public bool isAllowNormal;
    [CNName("是否允许错误打印")]
    public bool isAllowError;
    [CNName("是否允许警告打印")]
    public bool isAllowWarning;
    [CNName("Demo模式")]
    public bool isDemo;

    [CNName("测试联网奖励界面")]
    public bool isTestOnlineReward;
    // Use this for initialization
    void Awake () {
        self = this;
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 30;
        // The handler runs only when OnInit fires, and it registers a new DefaultSDKInfImpl each
        // time.
        LAldenia.OnInit += () =>
        {
            LAldenia.Instance.RegisterSDKInf(new DefaultSDKInfImpl());
        };
        InitDebugParm();
    }
    void Start()
    {
        if (self.showGift)
        {
            ShowGiftBox.self.GetShowGiftBoxData(self.showGiftStr);
        }
        if (self.beClearAllData == true)
        {
            // With beClearAllData set, every PlayerPrefs key is deleted on each launch, including
            // the beShowAnimation key the loading screens read.
            PlayerPrefs.DeleteAll();
        }
    }

    /// <summary>
    /// 初始化调试参数
    /// </summary>
    void InitDebugParm()
    {
        WDebug.AllowLog = isAllowNormal;
        WDebug.AllowLogError = isAllowError;
        WDebug.AllowLogWarning = isAllowWarning;
    }
}
