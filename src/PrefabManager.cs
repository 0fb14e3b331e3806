/*
 * Looks up inspector-set prefab entries by ID through a dictionary rebuilt on the first lookup
 * after Awake or an instance search. The static instance comes from Awake, a scene search, or the
 * PrefabManager asset under Resources/config.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabManager : MonoBehaviour
{
	/// <summary>
	/// Because isFirstIn is static, setting it from any instance forces the next
	/// GetPrefabByPrefabID to rebuild the index from prefabList.
	/// </summary>
	private static bool isFirstIn = true;
	
	//对外调用的实例  
	private static PrefabManager instance;
	public List<PrefabInfoData> prefabList = new List<PrefabInfoData> ();//IDPath
  
	//当前预制体索引  
	[HideInInspector]
	public List<int> prefabIDList = new List<int> (); 
	//以ID为下标的Dic，为了加速找到数据  
	Dictionary<int, PrefabInfoData> prefabDicList = new Dictionary<int, PrefabInfoData> ();
	static Dictionary<int, GameObject> temRecordList = new Dictionary<int, GameObject> ();
	
	
	//更新索引  
	void MakeIndex ()
	{
		Dictionary<int,PrefabInfoData> tempick = new Dictionary<int, PrefabInfoData> ();
		foreach (PrefabInfoData prefaData in prefabList) 
		{
			// Dictionary.Add throws on a repeated prefabID, so the IDs in prefabList must be
			// unique.
			tempick.Add (prefaData.prefabID, prefaData);
		}
		prefabDicList = tempick;  
	}
  
	//获取实例  
	public static PrefabManager Intance {  
		get {  
			
			
			if (instance == null) {  
				instance = GameObject.FindObjectOfType<PrefabManager> ();
				if (instance == null) {  
					
					GameObject obj =(GameObject)Resources.Load("config/PrefabManager",typeof(GameObject));
					
					instance = obj.GetComponent<PrefabManager> ();
					
				}
				isFirstIn = true;  
			}  
			     
			return instance;  
		}  
	}  
	
	public void Awake()
	{
		instance = this;
		isFirstIn = true;
		
	}
		
	/// <summary>
	/// Appends one entry per DoRecordConfig pair, loading each path from Resources. Earlier entries
	/// stay, so DeleteData must run before a rerun to avoid repeated IDs.
	/// </summary>
	[ContextMenu("记录数据")]
	public void Test ()
	{

		WDebug.WLog("记录数据");
		DoRecordConfig dc = DoRecordConfig.getInstance ();
		Dictionary<int,string> dic = DoRecordConfig.getInstance ().getConfig ();
		foreach (KeyValuePair<int,string> res in dic) {
			string path = res.Value;
			int id = res.Key;
			PrefabInfoData data = new PrefabInfoData ();	
			data.prefabID = id;
			data.prefab = (GameObject)Resources.Load (path, typeof(GameObject));
			
			prefabList.Add (data);
		}
	}

	[ContextMenu("删除数据")]
	public void DeleteData ()
	{
		prefabList.Clear ();  
		prefabIDList.Clear ();  
	}

	//通过prefabID获取预制体数据  
	public  PrefabInfoData GetPrefabByPrefabID (int prefabid)
	{

		PrefabInfoData data  = null;
		if (isFirstIn) {  
			MakeIndex();
			isFirstIn = false;
		}
		// An ID missing from the index throws KeyNotFoundException rather than returning null.
		data = prefabDicList [prefabid];
		return data;  
	}
	  
}
