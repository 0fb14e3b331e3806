/*
 * Runs an integer calculator driven by button indices. ClickNu looks up the pressed key in
 * calculatorList. A digit goes onto numStr and the display. An operator pushes the pending number
 * and then the operator into recordInputNum. On "=" the last number is pushed and Calculate
 * reduces the list, collapsing "*" and "/" first and then "+" and "-", until one entry remains for
 * the screen. recordNextInput lets a second operator replace the first, and isClickEqual makes the
 * next key start afresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JiSuanQiPanel : MonoBehaviour
{
    [CNName("展示屏幕")]
    public InputField showScreen;
    [Header("计算器列表")]
    public Calculator[] calculatorList;
    /// <summary>
    /// Alternating number and operator entries in input order, which Calculate shrinks in place.
    /// </summary>
    private List<Calculator> recordInputNum = new List<Calculator>();
    /// <summary>
    /// True when the previous key was an operator.
    /// </summary>
    private bool recordNextInput;
    /// <summary>
    /// Digits typed since the last operator, e.g. "1" then "2" gives "12".
    /// </summary>
    private string numStr = string.Empty;
    private bool isClickEqual = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClickNu(int num)
    {
        // After a result, any key clears first, so pressing "5" after "=" shows just "5".
        if (isClickEqual)
        {
            isClickEqual = false;
            ClearCalculator();
        }
        //点击的数字不是运算符
        if (!calculatorList[num].isOperation)
        {
            numStr += calculatorList[num].name;
            WDebug.WLog("当前保存数字：" + numStr);
        }
        //是运算符
        else
        {
            switch (calculatorList[num].name)
            {
                //数学运算
                case "+":
                case "-":
                case "*":
                case "/":
                    // With two operators in a row, the earlier operator entry is dropped instead
                    // of pushing a number, so "3+-" records 3 and "-".
                    if (recordNextInput && recordInputNum.Count > 0)
                        recordInputNum.RemoveAt(recordInputNum.Count - 1);
                    else
                        AddInputNum(numStr, false);
                    AddInputNum(calculatorList[num].name, true);
                    break;
                //取消运算器
                case "c":
                    ClearCalculator();
                    return;
                //数学计算
                case "=":
                    isClickEqual = true;
                    AddInputNum(numStr, false);
                    Calculate();
                    for (int i = 0; i < recordInputNum.Count; i++)
                    {
                        WDebug.WLog("计算器输入的数:" + recordInputNum[i].name);
                    }
                    return;
            }
            numStr = string.Empty;
        }

        if (calculatorList[num].isOperation)
        {
            //连接输入两个运算符
            if (recordNextInput)
            {
                WDebug.WLog("前后都是运算符修正输入");
                // Mirrors the list correction by dropping the previous operator character from the
                // screen.
                showScreen.text = showScreen.text.Remove(showScreen.text.Length - 1);
            }
            //第一个输入符号为运算符
            else if (showScreen.text.Equals(string.Empty))
            {
                WDebug.WLog("第一个输入为运算符修正输入");
                // A leading operator displays as starting from 0, matching AddInputNum storing an
                // empty numStr as "0".
                showScreen.text = "0";
            }
        }
        recordNextInput = calculatorList[num].isOperation;
        showScreen.text += calculatorList[num].name;
    }

    private void AddInputNum(string name, bool isOpe)
    {
        Calculator addInputNum = new Calculator();
        // An empty buffer becomes "0", so "=" right after an operator still supplies an operand.
        addInputNum.name = name == string.Empty ? "0" : name;
        addInputNum.isOperation = isOpe;
        recordInputNum.Add(addInputNum);
    }

    private void InsertInputNum(int index, string name, bool isOpe)
    {
        Calculator addInputNum = new Calculator();
        addInputNum.name = name;
        addInputNum.isOperation = isOpe;
        recordInputNum.Insert(index, addInputNum);
    }

    private void ClearCalculator()
    {
        showScreen.text = string.Empty;
        numStr = string.Empty;
        recordNextInput = false;
        recordInputNum.Clear();
    }

    private void Calculate()
    {
        for (int i = 0; i < recordInputNum.Count; i++)
        {
            WDebug.WLog("当前保存列表里面的字符：" + recordInputNum[i].name);
        }
        if (IsContainPrecedence())
        {
            for (int i = 0; i < recordInputNum.Count; i++)
            {
                if (IsPrecedence(recordInputNum[i].name))
                {
                    WDebug.WLog("执行高级运算符");
                    string str = string.Empty;
                    if (recordInputNum[i].name.Equals("*"))
                    {
                        // Takes the neighbours of the operator, e.g. [2,+,3,*,4] at i=3 gives
                        // "12".
                        str = (int.Parse(recordInputNum[i - 1].name) * int.Parse(recordInputNum[i + 1].name)).ToString();
                    }
                    else
                    {
                        // Integer division truncates, so 7/2 gives "3".
                        str = (int.Parse(recordInputNum[i - 1].name) / int.Parse(recordInputNum[i + 1].name)).ToString();
                    }
                    // The first RemoveAt(i) drops the operator and the right operand shifts into
                    // i. The second drops that operand, then i-1 drops the left one. The result
                    // goes into that slot: [2,+,3,*,4] becomes [2,+,12].
                    recordInputNum.RemoveAt(i);
                    recordInputNum.RemoveAt(i);
                    recordInputNum.RemoveAt(i - 1);
                    InsertInputNum(i - 1, str, false);
                    // Recursion rescans the shorter list from the start, and each pass removes two
                    // entries.
                    Calculate();
                    return;
                }
            }
        }
        else
        {
            // Only "+" and "-" remain here, taken left to right: 5-2+1 becomes [3,+,1] and then
            // [4].
            for (int i = 0; i < recordInputNum.Count; i++)
            {
                if (recordInputNum[i].isOperation)
                {
                    WDebug.WLog("执行普通运算符");
                    string str = string.Empty;
                    if (recordInputNum[i].name.Equals("+"))
                    {
                        str = (int.Parse(recordInputNum[i - 1].name) + int.Parse(recordInputNum[i + 1].name)).ToString();
                    }
                    else
                    {
                        str = (int.Parse(recordInputNum[i - 1].name) - int.Parse(recordInputNum[i + 1].name)).ToString();
                    }
                    recordInputNum.RemoveAt(i);
                    recordInputNum.RemoveAt(i);
                    recordInputNum.RemoveAt(i - 1);
                    InsertInputNum(i - 1, str, false);
                    Calculate();
                    return;
                }
            }
        }
        // The result is shown only once the list is down to one entry.
        if (recordInputNum.Count == 1)
        {
            WDebug.WLog("输出运算结果");
            showScreen.text = recordInputNum[0].name;
        }
    }

    //当前运算符是高级运算符
    private bool IsPrecedence(string operation)
    {
        if (operation.Equals("*") || operation.Equals("/"))
        {
            return true;
        }
        return false;
    }

    //列表里是否还有高级运算符
    private bool IsContainPrecedence()
    {
        for (int i = 0; i < recordInputNum.Count; i++)
        {
            if (recordInputNum[i].name.Equals("*") || recordInputNum[i].name.Equals("/"))
            {
                return true;
            }
        }
        return false;
    }
}
