using System.Collections.Generic;

/// <summary>
/// 数据表框架: 表格一行数据的基类(id + 行的键值表), UDataCard/UDataPartner继承它.
/// </summary>
public abstract class UDataBase
{
    /// <summary>
    /// 行ID(表格的第一列)
    /// </summary>
    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// 行数据的键值表, 由InitValues填写
    /// </summary>
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    /// <summary>
    /// 把属性登记到键值表, UDataManager读完一行后调用
    /// </summary>
    public abstract void InitValues();

    protected void AddValue(string key, string value)
    {
        values[key] = value;
    }
}
