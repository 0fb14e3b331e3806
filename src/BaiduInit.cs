/*
 * Awake stores the instance statically and, on Android only, binds a Java SDK class and calls its
 * static init with the current Unity activity. Pause later forwards to that class's static
 * gamePause.
 */
using UnityEngine;

public class BaiduInit : MonoBehaviour {
	public static BaiduInit self;
	private AndroidJavaClass mJavaClass;
	void Start () {
	}

	void Awake(){
		self = this;
		Initialize();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Initialize(){
		if (Application.platform == RuntimePlatform.Android) {
			Debug.Log("Baiduint Initialize");
			mJavaClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The boolean is handed to the Java init unchanged, alongside the activity.
					mJavaClass.CallStatic("init", jo, true);
				}
			}
		}

	}
	public void Pause(){
		mJavaClass.CallStatic("gamePause");
	}
}
