/*
 * Loads the tab-separated table Resources/Tables/<row class name> and turns every non-blank line
 * after the header into a new row. Each cell is written to the public property named by its
 * column, then InitValues is called on the row. The rows come back sorted by id. A missing table
 * logs an error and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 数据表框架: 读取 Resources/Tables/<类名>.txt (制表符分隔, 首行为列名=属性名), 每行生成一个T, 按id排序.
/// </summary>
public static class UDataManager
{
    public static List<T> Find<T>() where T : UDataBase, new()
    {
        List<T> rows = new List<T>();
        TextAsset table = Resources.Load<TextAsset>("Tables/" + typeof(T).Name);
        if (table == null)
        {
            WDebug.WLogError("未找到数据表:" + typeof(T).Name);
            return rows;
        }
        // Stripping "\r" lets files saved with Windows line endings split into the same cells, so
        // the last column does not end in a carriage return.
        string[] lines = table.text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;
            string[] cells = lines[i].Split('\t');
            T row = new T();
            // A short row leaves its missing columns at their defaults. Cells past the last header
            // column are ignored.
            for (int c = 0; c < header.Length && c < cells.Length; c++)
            {
                // 列名即属性名, 数值按固定格式解析(小数点为".")
                PropertyInfo p = typeof(T).GetProperty(header[c].Trim());
                if (p != null)
                {
                    p.SetValue(row, Convert.ChangeType(cells[c].Trim(), p.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            row.InitValues();
            rows.Add(row);
        }
        // 调用者取首行为最小ID, 末行为最大ID
        rows.Sort((a, b) => a.id.CompareTo(b.id));
        return rows;
    }
}
