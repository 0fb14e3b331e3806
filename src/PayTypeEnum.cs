/// <summary>
/// Diamond is 0, the default: GetPayTypeItemId and getItemImg fall back to diamonds. The rest
/// follow Constant.gameObjImgs; RMB has no sprite.
/// </summary>
public enum PayTypeEnum
{
    Diamond,
    Coin,
    Enargy,
    SuiPian_RoleT_3,
    SuiPian_RoleT_4,
    SuiPian_RoleP_3,
    SuiPian_RoleP_4,
    RMB,
}
