/// <summary>
/// 数据表框架: MyDataSup扩展方法的接收者; 第一次取用时创建DataBaseManager, 由它读入卡片与小伙伴表.
/// </summary>
public class UDataSupport
{
    /// <summary>
    /// Created once with the class. Every Instance call returns this same object.
    /// </summary>
    private static readonly UDataSupport instance = new UDataSupport();
    /// <summary>
    /// The Unity null check on this field reads DataBaseManager.self again once the cached manager
    /// has been destroyed.
    /// </summary>
    private static DataBaseManager dataBase;

    public static UDataSupport Instance
    {
        get
        {
            // 卡片/小伙伴数据都经由这里读取, 所以在这里确保数据管理器已存在(其Awake读表和存档)
            if (!dataBase)
            {
                dataBase = DataBaseManager.self;
            }
            return instance;
        }
    }
}
