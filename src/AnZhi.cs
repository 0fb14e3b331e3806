/*
 * Awake stores the instance statically and, on Android only, binds a Java SDK class and passes the
 * current Unity activity to its static init. Login forwards to the same class's static login.
 */
using UnityEngine;

public class AnZhi : MonoBehaviour {
	public static AnZhi self;
	private AndroidJavaClass mJavaClass;
	void Start () {
	}

	void Awake(){
		self = this;
		Initialize();
	}

	public void Initialize(){
		if (Application.platform == RuntimePlatform.Android) {
			Debug.Log("anzhi Initialize");
			mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
						mJavaClass.CallStatic("init", jo);
				}
			}
			
		}
	}

	public void Login(){
		mJavaClass.CallStatic("login");
	}

}
