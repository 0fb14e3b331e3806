/*
 * Serializable pair of a name and a flag marking an operation.
 */
using System;

[System.Serializable]
public struct Calculator
{
    public string name;
    public bool isOperation;
}
