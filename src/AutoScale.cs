// CLASS: AutoScale
using UnityEngine;
using UnityEngine.UI;

public class AutoScale : MonoBehaviour
{ 
    void Awake()
    {
        float designWidth = 960;
        float designHeight = 540;
        float currentWidth = 0;
        float currentHeight = 0;
        float screenWidth = 0;

        currentWidth = Screen.width;
        currentHeight = Screen.height;

        float designscale = (float)designWidth / (float)designHeight;
        float currentscale = (float)currentWidth / (float)currentHeight;


        // On a screen narrower than the 960x540 design aspect (about 1.78), screenWidth becomes
        // the ratio of the two aspects; a 4:3 screen gives 1.78/1.33 ≈ 1.33. Any wider or equal
        // screen leaves it at zero.
        if (currentscale < designscale)
        {
            screenWidth = ((designscale) / currentscale);
        }
        CanvasScaler scale = this.transform.GetComponent<CanvasScaler>();
        // Zero means the screen is at least as wide as the design, so the scaler matches height;
        // narrower screens match width.
        if (screenWidth == 0)
        {
            scale.matchWidthOrHeight = 1f;
        }
        else
        {
            scale.matchWidthOrHeight = 0;
        }

    }

}
