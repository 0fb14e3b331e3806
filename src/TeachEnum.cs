/// <summary>
/// Values mostly count up from 0, but Teach_UpLV_Back is pinned at 13, leaving 12 unused, and Non
/// aliases Teach_Null as 0.
/// </summary>
public enum TeachEnum
{
    Teach_Null,
    Teach_Move,
    Teach_Attack,
    Teach_Word1,
    Teach_Tank1_Skill,
    Teach_YSQ,
    Teach_Dead_UP,
    Teach_FreeUp,
    Teach_SaveAnimal1,
    Teach_SaveAnimal2,
    Teach_TryRole1,
    Teach_TryRole2,
    Teach_UpLV_Back = 13,
    Teach_Relive_Free,
    Teach_FlyModelSkill,
    Teach_FlyModelMove,
    Teach_FlyMoveWord,
    Teach_EndLess,
    龙神机甲变身,
    Non = Teach_Null,
}
