/*
 * Eight color choices, valued 0 through 7 in declaration order.
 */
using UnityEngine;
public enum ColorDebug
{
    白,
    红,
    橙,
    黄,
    绿,
    蓝,
    紫,
    灰
}
