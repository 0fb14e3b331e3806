/// <summary>
/// (int)roleType == 0 is read as the tank (Data, pushBtnContrl, PushRoleShow), so T_Tank is 0.
/// Tank, Play, T_Player and Da (熊大) are older names of T_Tank.
/// </summary>
public enum RoleType
{
    T_Tank = 0,     //坦克(熊大)
    T_Plane = 1,    //飞机(熊二)
    Tank = T_Tank,
    Play = T_Tank,
    T_Player = T_Tank,
    Da = T_Tank,
}
