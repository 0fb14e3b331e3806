/// <summary>
/// Gift_NULL takes 0, so each later entry's value matches its trailing number.
/// </summary>
public enum GiftBoxEnum
{
    Gift_NULL,
    钻石VIP, //1
    黄金VIP,//2
    熊大合体,//3
    熊二合体,//4
    强哥礼物,//5
    熊二支援礼包,//6
    金刚熊大,//7
    龙神机甲,//8
    飞船熊二,//9
    电玩熊二,//10
    熊大的开心红包,//11
    试玩结束后推送//12
}
