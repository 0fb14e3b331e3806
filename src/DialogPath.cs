/// <summary>
/// Where in the game a story dialog runs.
/// </summary>
public enum DialogPath
{
    Path_Null,
    Path_ChapterStart,      //关卡开始
    Path_ChapterEnd,        //关卡结束剧情显示胜利界面
    Path_FlySky,            //飞机天空 显示飞行模式按钮
    Path_FlyMoveTeach,      //飞机飞行模式移动教学
    Path_EndLessStart,      //无尽开始
    Path_LJAppear,          //垃圾大王出现
    Path_LJEscape,          //垃圾大王逃跑
}
