/*
 * Four death styles valued 0 to 3; appending entries keeps existing values unchanged.
 */
using UnityEngine;

public enum DeadType
{
    倒地,
    翻滚倒地,
    抱头鼠窜,
    打飞,//添加打飞新的倒地效果
}
