/*
 * A singleton that, on Android only, builds a native SDK class in Awake and passes the current
 * Unity activity to its static init. SetLandScape then forwards a landscape-login flag to that
 * same class.
 */
using UnityEngine;

public class SanLiuLing : MonoBehaviour {

	public static SanLiuLing self;
	private AndroidJavaClass mJavaClass;

	void Start () {

	}
	
	void Awake(){
		self=this;
		Initialize ();

	}


	public void Initialize(){
		if (Application.platform==RuntimePlatform.Android) {
			Debug.Log ("360 Initialize");
			mJavaClass=new AndroidJavaClass ("com.dorteza.sdk360.api.SDK360API");
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo= jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					mJavaClass.CallStatic ("init",jo);
				}
			}
		}
	}

	public void SetLandScape(){
		// mJavaClass is assigned only by Initialize on Android, so this call depends on that
		// having run.
		mJavaClass.CallStatic ("isLandScapeLogin",true);
	
	}


}
