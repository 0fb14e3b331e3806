/*
 * Six signed axis directions, with 无 as the last value, 6.
 */
using UnityEngine;

public enum SyncAxis
{
    X正轴,
    X负轴,
    Y正轴,
    Y负轴,
    Z正轴,
    Z负轴,
    无,
}
