/// <summary>
/// Six boss identifiers, valued 0 through 5 in declaration order.
/// </summary>
public enum ChapterBossEnum
{
    Boss_钢铁破坏王,
    Boss_胖胖大王,
    Boss_垃圾大王,
    Boss_捣蛋猪大王,
    Boss_病毒大魔王,
    Boss_玩具国王,
}
