/*
 * Lowers the fullscreen resolution to the 960x540 design size, stretched to the device's aspect
 * ratio, but only when the device resolution is larger. The size is worked out once and kept in
 * scaleWidth and scaleHeight, then applied at Start and each time the app resumes.
 */
using UnityEngine;

public class Bitch : MonoBehaviour {
	private int scaleWidth = 0; 
	private int scaleHeight = 0; 
    void Start ()
    {
        setDesignContentScale(); 
    }
   public void setDesignContentScale() 
{ 
	if (scaleWidth == 0 && scaleHeight == 0) { 
				int deviceWidth = Screen.currentResolution.width; 
				int deviceHeigh = Screen.currentResolution.height; 
				int designWidth = 960; 
				int designHeight = 540; 
				float designScale = (float) designWidth / (float) designHeight; 
				float deviceScale = (float) deviceWidth / (float) deviceHeigh; 
				if (designScale < deviceScale) {//以高度缩放时，适配屏幕宽度 
					// On a wider device the design width grows to fit, e.g. 2340x1080 (aspect ≈
					// 2.17) gives floor(540 × 2.17) = 1170x540.
					designWidth = Mathf.FloorToInt (designHeight * deviceScale); 
				} else if (designScale > deviceScale) {//以宽度缩放时，适配屏幕高度 
					// On a taller device, e.g. 1024x768 (aspect ≈ 1.33), the height becomes
					// floor(960 / 1.33) = 720.
					designHeight = Mathf.FloorToInt (designWidth / deviceScale); 
				} 
				float width = (float) designWidth / (float) deviceWidth; 
				//应用匹配 
				if (width < 1f) {//如果手机过小时不缩小 
					scaleWidth = designWidth; 
					scaleHeight = designHeight; 
				} 
				 
			} 
	 
	 
			if (scaleWidth > 0 && scaleHeight > 0) { 
				// Each apply moves the width by one, so 960 becomes 961 on the first call and a
				// later resume turns 961 back into 960.
				if (scaleWidth % 2 == 0) {
					scaleWidth++;
				} else {
					scaleWidth--;
				}
				Debug.Log (scaleWidth+"+++++++++++"+scaleHeight);
				Screen.SetResolution (scaleWidth, scaleHeight, true); 
			} 

} 

void OnApplicationPause(bool paused)  
{     
	if (paused) { 
	} else { 
		setDesignContentScale(); 
	} 

}
}
