/// <summary>
/// 小伙伴属性
/// </summary>
public class UDataCard : UDataBase
{
    /// <summary>
    /// 卡片名称
    /// </summary>
    public const string name_名称 = "name";

    /// <summary>
    /// 卡片描述
    /// </summary>
    public const string cardInfo_卡片描述 = "cardInfo";

    /// <summary>
    /// 卡片图标名称
    /// </summary>
    public const string cardIcon_卡片图标 = "cardIcon";

    /// <summary>
    /// 获得奖励id
    /// </summary>
    public const string cardRewardID_获得奖励ID = "cardRewardID";

    /// <summary>
    /// 获得奖励id数量
    /// </summary>
    public const string cardRewardNum_获得奖励数量 = "cardRewardNum";

    /// <summary>
    /// 是否首通
    /// </summary>
    public const string isPassOne_是否是首通获得 = "isPassOne";

    /// <summary>
    /// 是哪个关卡首通
    /// </summary>
    public const string getCardCpID_首通获得关卡ID = "getCardCpID";

    /// <summary>
    /// 获取小伙伴碎片几率
    /// </summary>
    public const string cardGetProb_卡片获得几率 = "cardGetProb";

    /// <summary>
    /// 小伙伴初始化时的等级
    /// </summary>
    public const string cardLevel_卡片等级 = "cardLevel";

    /// <summary>
    /// Card ids lie in 1001 to 1999, which does not overlap the partner range 2001 to 2999 in
    /// UDataPartner.
    /// </summary>
    public const int MIN_ID = 1001;
    public const int MAX_ID = 1999;

	/// <summary>
    /// 名称
    /// </summary>
    public string name
    {
        get;
        set;
    }

    /// <summary>
    /// 卡片描述
    /// </summary>
    public string cardInfo
    {
        get;
        set;
    }

    /// <summary>
    /// 卡片图标名称
    /// </summary>
    public string cardIcon
    {
        get;
        set;
    }

    /// <summary>
    /// 获取奖励id
    /// </summary>
    public string cardRewardID
    {
        get;
        set;
    }

    /// <summary>
    /// 获取奖励id数量
    /// </summary>
    public string cardRewardNum
    {
        get;
        set;
    }

    /// <summary>
    /// 是否首通
    /// </summary>
    public bool isPassOne
    {
        get;
        set;
    }

    /// <summary>
    /// 是哪个关卡首通
    /// </summary>
    public int getCardCpID
    {
        get;
        set;
    }

    /// <summary>
    /// 获取小伙伴碎片的几率
    /// </summary>
    public float cardGetProb
    {
        get;
        set;
    }

    /// <summary>
    /// 小伙伴初始等级
    /// </summary>
    public int cardLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Every field is registered as a string under its key constant, with the id under the literal
    /// key "id". cardRewardID and cardRewardNum are already strings and are passed through
    /// unconverted, so a null property reaches AddValue as null.
    /// </summary>
    public override void InitValues()
    {
        base.AddValue("id", id.ToString());

        base.AddValue(name_名称, name);
        base.AddValue(cardInfo_卡片描述, cardInfo);
        base.AddValue(cardIcon_卡片图标, cardIcon);
        base.AddValue(cardRewardID_获得奖励ID, cardRewardID);
        base.AddValue(cardRewardNum_获得奖励数量, cardRewardNum);
        // bool.ToString gives "True" or "False".
        base.AddValue(isPassOne_是否是首通获得, isPassOne.ToString());
        base.AddValue(getCardCpID_首通获得关卡ID, getCardCpID.ToString());
        // Formatted with the current culture's decimal separator, so a reader of this string must
        // parse it with the same culture.
        base.AddValue(cardGetProb_卡片获得几率, cardGetProb.ToString());
        base.AddValue(cardLevel_卡片等级, cardLevel.ToString());
    }
}
