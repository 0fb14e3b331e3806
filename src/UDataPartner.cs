/// <summary>
/// 小伙伴属性
/// </summary>
public class UDataPartner : UDataBase
{
    /// <summary>
    /// 小伙伴名称
    /// </summary>
    public const string name_名称 = "name";

    /// <summary>
    /// 小伙伴模型名称
    /// </summary>
    public const string modName_小伙伴模型名称 = "modName";

    /// <summary>
    /// 小伙伴Icon名称
    /// </summary>
    public const string partnerIcon_小伙伴Icon名称 = "partnerIcon";

    /// <summary>
    /// 该小伙伴每分钟产生的金币数量
    /// </summary>
    public const string getCoinCount_小伙伴每分钟产生的金币数量 = "getCoinCount";

    /// <summary>
    /// 该小伙伴能够获得的金币上限
    /// </summary>
    public const string getCoinLimit_能够获得的金币上限 = "getCoinLimit";

    /// <summary>
    /// Partner ids lie in 2001 to 2999, apart from the card range 1001 to 1999.
    /// </summary>
    public const int MIN_ID = 2001;
    public const int MAX_ID = 2999;

	/// <summary>
    /// 小伙伴名称
    /// </summary>
    public string name
    {
        get;
        set;
    }

    /// <summary>
    /// 小伙伴模型名称
    /// </summary>
    public string modName
    {
        get;
        set;
    }

    /// <summary>
    /// 小伙伴图标名称
    /// </summary>
    public string partnerIcon
    {
        get;
        set;
    }

    /// <summary>
    /// 该小伙伴每分钟产生的金币数量
    /// </summary>
    public int getCoinCount
    {
        get;
        set;
    }

    /// <summary>
    /// 该小伙伴能够获得的金币数量上限
    /// </summary>
    public int getCoinLimit
    {
        get;
        set;
    }

    /// <summary>
    /// The id goes under the literal key "id". getCoinCount is coins per minute and getCoinLimit is
    /// the cap, and both are stored as decimal strings, e.g. 30 becomes "30".
    /// </summary>
    public override void InitValues()
    {
        base.AddValue("id", id.ToString());

        base.AddValue(name_名称, name);
        base.AddValue(modName_小伙伴模型名称, modName);
        base.AddValue(partnerIcon_小伙伴Icon名称, partnerIcon);
        base.AddValue(getCoinCount_小伙伴每分钟产生的金币数量, getCoinCount.ToString());
        base.AddValue(getCoinLimit_能够获得的金币上限, getCoinLimit.ToString());
    }
}
