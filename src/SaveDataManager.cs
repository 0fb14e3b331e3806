using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SaveDataManager {

    /// <summary>
    /// Prefix put in front of every key written through LPlayerUtils, so those entries are kept
    /// apart from a bare PlayerPrefs key of the same name.
    /// </summary>
    static string imei = "MScripts";
    static bool isUpgrade = false;

    #region Write & Load Serilazation

    /// <summary>
    /// 序列化存储数据的方法
    /// </summary>
    /// <param name="path">存储路径</param>
    /// <param name="obj">存储对象</param>
    private static void SaveDataS(string path, object obj)
    {
        /*
         FileMode有以下几种：
             CreateNew , 指定操作系统应创建新文件。这需要 Write 权限。如果文件已存在，则将引发异常。 
             Create , 指定操作系统应创建新文件。如果文件已存在，它将被改写。这需要 Write 权限。 System.IO.FileMode.Create 相当于这样的请求：如果文件不存在，使用CreateNew；否则，使用Truncate。 
             Open , 指定操作系统应打开现有文件。打开文件的能力取决于 System.IO.FileAccess 所指定的值。如果该文件不存在，则引发异常。 
             OpenOrCreate , 指定操作系统应打开文件（如果文件存在）；否则，应创建新文件。如果用 System.IO.FileAccess.Read 打开文件，需要 Read 权限。如果文件访问为 System.IO.FileAccess.Write，则需要 Write 权限。如果文件访问为 System.IO.FileAccess.ReadWrite，则同时需要 Read 和 Write 权限。 
             Truncate , 指定操作系统应打开现有文件。文件一旦打开，就将被截断为零字节大小。这需要 Write 访问。试图从使用 Truncate 打开的文件中进行读取将导致异常。 
             Append , 如果文件存在，则打开该文件并查找到文件尾，或创建新文件。这需要 Append 权限。仅当文件访问为 System.IO.FileAccess.Write 时才能将 FileMode.Append 与 FileMode.Append 一起使用。试图查找到文件尾之前的位置时，将引发 System.IO.IOException 异常，并且任何试图读取的操作都将失败，从而引发 System.NotSupportedException 异常。
             
         FileAccess也有几种：
             Read , 对文件的读访问。可从文件中读取数据。同 Write 组合构成读写访问权。 
             ReadWrite , 对文件的读访问和写访问。可从文件中读取数据和将数据写入文件。 
             Write , 对文件的写访问。可将数据写入文件。同 Read 组合构成读写访问权。 

         FileShare也有几种：
             Read , 允许随后打开文件读取。如果没有指定此标志，则文件的任何请求打开的操作（由此进程或另一进程进行）在该句柄关闭之前都将失败。但是，即使未指定此标志，仍可以获得读访问权限。
             ReadWrite , 允许随后打开文件读取或写入。如果没有指定此标志，则文件的任何请求打开的操作（由此进程或另一进程进行）在该句柄关闭之前都将失败。但是，即使未指定此标志，仍可以获得读或写权限。 
             Write , 允许随后打开文件写入。如果没有指定此标志，则文件的任何请求打开的操作（由此进程或另一进程所为）在该句柄关闭之前都将失败。但是，即使未指定此标志，仍可以获得写访问权限。 
             Delete , 允许随后删除文件。
             None , 谢绝共享当前文件。文件关闭前，打开该文件的任何请求（由此进程或另一进程发出的请求）都将失败。 

            可以通过文件的特性和方法来了解文件的各种信息
            filestream CanRead 由派生类重写时，获取一个值，该值指示当前流是否支持读取。 
            filestream CanWrite 由派生类重写时，获取一个值，该值指示当前流是否支持写入。 
            filestream CanSeek 由派生类重写时，获取一个值，该值指示当前流是否支持查找。 
            filestream Length 获取用字节表示的流长度。
            filestream Position 获取或设置此流的当前位置。
         */
        Stream fs = new FileStream(Application.persistentDataPath + "/" + path + ".bin", System.IO.FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        // The .bin file holds UTF-8 JSON text, not binary. FileMode.Create replaces any earlier
        // contents entirely.
        StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
        sw.Write(SerializeJson(obj));
        // Closing the writer flushes it and closes the underlying FileStream. Without this the
        // JSON may never reach the disk.
        sw.Close();
    }

    /// <summary>
    /// 反序列化读取数据的方法
    /// </summary>
    /// <typeparam name="T">返回数据的类型</typeparam>
    /// <param name="path">读取文件的路径</param>
    /// <returns></returns>
    private static T ReadDataS<T>(string path)
    { 
        Stream fs = new FileStream(Application.persistentDataPath + "/" + path + ".bin", FileMode.Open, FileAccess.Read, FileShare.Read);
        StreamReader sr = new StreamReader(fs, Encoding.UTF8);
        // FileMode.Open throws if the file is missing. ReadData reaches this only after HasKey,
        // which checks the PlayerPrefs entry, not the file.
        T info = DeserializeJson<T>(sr.ReadToEnd());
        sr.Close();
        return info;

    }

    /// <summary>
    /// 序列化对象到字符串
    /// </summary>
    /// <param name="obj">存储对象</param>
    /// <returns></returns>
    public static string SerializeJson(object obj)
    {
        return LitJson.JsonMapper.ToJson(obj);
    }
    /// <summary>
    /// 把字符串反序列化成对象
    /// </summary>
    /// <typeparam name="T">反序列化成指定的类型</typeparam>
    /// <param name="jsonData">json字符串</param>
    /// <returns></returns>
    public static T DeserializeJson<T>(string jsonData)
    { 
        return LitJson.JsonMapper.ToObject<T>(jsonData);
    }




    #endregion

    #region  Write & Load public


    /// <summary>
    /// 写入数据方法
    /// </summary>
    /// <param name="name">要存储的Key值</param>
    /// <param name="obj">要存储的数据</param>
    public static void SaveData(string name,object obj)
    {
        // obj must not be null, because GetType is called on it. An int goes to LPlayerUtils under
        // the prefixed key and a float to PlayerPrefs as a float. Other value types and strings go
        // to PlayerPrefs as their ToString text. Reference types go to a JSON file.
        if (obj.GetType().IsValueType || obj.GetType() == typeof(string))
        {
            if (obj.GetType() == typeof(int))
            {
                SaveData_MD5(name, (int)obj);
            }
            else if (obj.GetType() == typeof(float))
            {
                PlayerPrefs.SetFloat(name, (float)obj);
            }
            else
            {
                PlayerPrefs.SetString(name, obj.ToString());
            }
        }
        else
        {
            SaveDataS(name, obj);
            // The type name saved under the key is what makes HasKey report the object as present.
            // ReadData reads the file, not this string.
            PlayerPrefs.SetString(name, obj.GetType().ToString());
        }
    }

    /// <summary>
    /// A bare PlayerPrefs int must be removed first, or ReadLocal would prefer it and copy it over
    /// the value saved here.
    /// </summary>
    private static void SaveData_MD5(string name,int value)
    {
        if (PlayerPrefs.HasKey(name))
        {
            PlayerPrefs.DeleteKey(name);
        }
        LPlayerUtils.Save(imei + name,value);
    }

    /// <summary>
    /// Migration: an int still under the bare PlayerPrefs key is copied to LPlayerUtils and then
    /// deleted, so later reads use LPlayerUtils only. When neither store has the key the result is
    /// 0.
    /// </summary>
    private static int ReadLocal(string name)
    {
        int value = 0;
        if (PlayerPrefs.HasKey(name))
        {
            value = PlayerPrefs.GetInt(name);
            LPlayerUtils.Save(imei + name,value);
            PlayerPrefs.DeleteKey(name);
        }
        else
        {
            value = LPlayerUtils.GetInt(imei + name, 0);
        }
        return value;
    }
    /// <summary>
    /// 读取数据方法
    /// </summary>
    /// <typeparam name="T">读取的数据类型</typeparam>
    /// <param name="name">读取文件的路径</param>
    /// <param name="defaluts">默认值</param>
    /// <returns></returns>
    public static T ReadData<T>(string name, object defaluts = null)
    {
        if (HasKey(name))
        {
            object obj;
            if (typeof(T).IsValueType || typeof(T) == typeof(string))
            {
                if (typeof(T) == typeof(int))
                {
                    obj = ReadLocal(name);
                }
                else if (typeof(T) == typeof(float))
                {
                    obj = PlayerPrefs.GetFloat(name);
                }
                else
                {
                    obj = PlayerPrefs.GetString(name);
                }
            }
            else
            {
                obj = ReadDataS<T>(name);
            }
            // Value types other than int and float come back as their saved text and are parsed
            // here, e.g. a saved true is read as "True" and converted to bool true.
            return (T)System.Convert.ChangeType(obj, typeof(T));
        }
        else
        {
            if (defaluts != null)
            {
                // defaluts is unboxed directly, so it must already be a T. For example, passing 5
                // to ReadData<float> throws InvalidCastException.
                return (T)defaluts;
            }
            else
            {
                return default(T);
            }
        }
    }

    /// <summary>
    /// 检查是否有要读取的key值在硬盘里面存在
    /// </summary>
    /// <param name="name">key</param>
    /// <returns></returns>
    public static bool HasKey(string name)
    {
        // A key counts as present if either the prefixed LPlayerUtils entry or the bare
        // PlayerPrefs key exists.
        return LPlayerUtils.HasKey(imei + name) || PlayerPrefs.HasKey(name);
    }

    /// <summary>
    /// 删除对应key的数据
    /// </summary>
    /// <param name="name">key</param>
    /// <returns></returns>
    public static void DeleteKey(string name)
    {
        PlayerPrefs.DeleteKey(name);
        // The second key is the LMD5Code encoding of the name with the prefix on both sides.
        PlayerPrefs.DeleteKey(LMD5Code.Encode(imei + name + imei));
    }

    #endregion

}
