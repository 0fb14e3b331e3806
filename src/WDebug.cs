/*
 * Provides a find-or-create singleton accessor for MonoBehaviour types, plus static log helpers
 * that can be switched off per level and that join their arguments into one message.
 */
using UnityEngine;

public class WSingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Searches the scene on every access. If no T is found, it creates an object named WS_ plus
    /// the type name, adds a T to it and keeps it across scene loads.
    /// </summary>
    public static T self
    {
        get
        {
            T instance = GameObject.FindObjectOfType<T>();
            if (instance != null)
            {
                return instance;
            }
            else
            {
                GameObject go = new GameObject();
                T component = go.AddComponent<T>();
                go.name = ("WS_" + typeof(T).ToString());

                GameObject.DontDestroyOnLoad(go);
                return component;
            }
        }
    }
}

public class WDebug : MonoBehaviour {
	
	/// <summary>
	/// When one of these is false, the matching method returns without logging.
	/// </summary>
	public static bool AllowLog = true;
	public static bool AllowLogError = true;
	public static bool AllowLogWarning = true;
	#region Public method
	/// <summary>
	/// 设置颜色 注意该调用方式的前提条件,message第一位为 颜色类型必填属性
	/// </summary>
	/// <param name="message">Message</param>
	public static void WLog(params object[] message){

        if (AllowLog)
        {
            // The color is set only by a ColorDebug in the first position; otherwise grey is used.
            // The loop starts at index 0, so that color is also printed as its enum name.
            ColorDebug color = message[0].GetType() == typeof(ColorDebug) ? (ColorDebug)message[0] : ColorDebug.灰;
            if (message != null && message.LongLength > 0)
            {
                string info = string.Empty;
                for (int i = 0; i < message.LongLength; i++)
                {
                    // Each later item wraps the text so far in another color tag. Example: items a
                    // and b with no color give a in a grey tag, then 》《b》, all inside a second
                    // grey tag.
                    info = (info == string.Empty) ? "<color=" + GetColorStr(color) + ">" + message[i].ToString() + "</color>" : "<color=" + GetColorStr(color) + ">" + info + "》《" + message[i].ToString() + "》</color>";
                }
                Debug.Log(info);
            }
        }
		
	}

	/// <summary>
	/// 字符串拼接成显示语句，暂时保留
	/// </summary>
	/// <param name="errorMessage">Error message.</param>
    public static void WLogError(params object[] errorMessage)
    {
		
        if (AllowLogError)
        {
            if (errorMessage != null && errorMessage.LongLength > 0)
            {
                string info = string.Empty;
                for (int i = 0; i < errorMessage.LongLength; i++)
                {
                    // Items are joined with +_+, so x and 2 give x+_+2. An empty first item leaves
                    // info empty, and the next item then starts the message with no separator.
                    info = (info == string.Empty) ? errorMessage[i].ToString() : info + "+_+" + errorMessage[i].ToString();
                }
                Debug.LogError(info);
            }
        }
		
	}

	/// <summary>
	/// Ws the log warning.
	/// </summary>
	/// <param name="warningMessage">Warning message.</param>
    public static void WLogWarning(params object[] warningMessage)
    {
		
        if (AllowLogWarning)
        {
            if (warningMessage != null && warningMessage.LongLength > 0)
            {
                string info = string.Empty;
                for (int i = 0; i < warningMessage.LongLength; i++)
                {
                    info = (info == string.Empty) ? warningMessage[i].ToString() : info + "+_+" + warningMessage[i].ToString();
                }
                Debug.LogWarning(info);
            }
        }
		
	}

	/// <summary>
	/// 通过字符串修改debug消息颜色
	/// </summary>
	/// <returns>The color string.</returns>
	/// <param name="colorName">Color name.</param>
	static string GetColorStr(ColorDebug colorName){
		// Maps each listed ColorDebug value to a rich-text color name. Any other value returns an
		// empty string.
		string colorStr= string.Empty;
		switch (colorName) {
		case ColorDebug.白:
			colorStr = "white";
			break;
		case ColorDebug.红:
			colorStr = "red";
			break;
		case ColorDebug.橙:
			colorStr = "orange";
			break;
		case ColorDebug.黄:
			colorStr = "yellow";
			break;
		case ColorDebug.绿:
			colorStr = "green";
			break;
		case ColorDebug.蓝:
			colorStr = "blue";
			break;
		case ColorDebug.紫:
			colorStr = "purple";
			break;
		case ColorDebug.灰:
			colorStr = "grey";
			break;
		}
		return colorStr;
	}

	#endregion
}
