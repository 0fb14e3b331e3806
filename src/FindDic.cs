using UnityEngine;
using System.IO;
using System.Collections.Generic;

/**
 * 获取集合预设名称
 * 
 */

public class FindDic : MonoBehaviour {
	string SourcString= "heheh,hehda,dedad";
	List<string> nameArray=new List<string>();


	void Start(){
		GetObjectNameToArray<string>("Effect",",");
		foreach(string a in nameArray){
			WDebug.WLog("分割出的字符:"+a);
		}

	}
	void Update () {
	}
	/**
    * 得到一个文件夹内的所有文件名字(去掉后缀，去掉meta)，子目录递归查找
    * 参数 path:Assets下的相对路径
    */ 
	private void GetObjectNameToArray<T>(string path, string pattern)
	{
		// In the editor, Application.dataPath is the project's Assets folder.
		string assetsPath = Application.dataPath + "/" + path;
		WDebug.WLog("搜索文件夹路径：" + Application.dataPath);
		try
		{
			string[] directory = Directory.GetFileSystemEntries(assetsPath);
			for (int i = 0; i < directory.Length; i++)
			{
				// Backslashes in each entry are turned into forward slashes, so the entry contains
				// "/Assets/" plus path plus a slash before the entry name. If that separator is
				// absent, splitArray has one element and [1] throws.
				string[] splitArray=SplitWithString(directory[i].Replace('\\','/'),"/Assets/"+path+"/");
				if (splitArray[1].EndsWith(".meta"))
				{ 
					continue;
				}
				WDebug.WLog (ColorDebug.橙 ,"暂时路径点:" + directory[i]);
				// Names with a dot are treated as files and keep the text before the first dot,
				// e.g. "fx.hit.prefab" gives "fx". Names without a dot are treated as folders and
				// searched recursively.
				string[] nameSplit=SplitWithString(splitArray[1],".");
				if (nameSplit.Length >1) {

					nameArray.Add (nameSplit [0]);
				} else {
					GetObjectNameToArray<T> (path + "/" + nameSplit[0], pattern);
					continue;
				}
			}
		}
		catch (DirectoryNotFoundException)
		{
			Debug.Log("The path encapsulated in the " + assetsPath + "Directory object does not exist.");
		}
	}


	/// <summary>
	/// 分割字符串，已成功获取指定的单张图片名称
	/// </summary>
	/// <param name="sourceString">Source string.</param>
	/// <param name="splitString">Split string.</param>
	public static string[] SplitWithString(string sourceString, string splitString)
	{
		List<string> arrayString = new List<string>();
		string str1 = string.Empty;
		// splitString must not be empty, because IndexOf("") is always 0 and the loop would never
		// end. Empty pieces are kept and at least one element is always returned, e.g. ("a,,b",
		// ",") gives ["a","","b"].
		while (sourceString.IndexOf(splitString) > -1)
		{
			str1 = sourceString.Substring(0, sourceString.IndexOf(splitString));
			sourceString = sourceString.Substring(sourceString.IndexOf(splitString) + splitString.Length);
			arrayString.Add(str1);
		}
		arrayString.Add(sourceString);
		return arrayString.ToArray();
	}


}
