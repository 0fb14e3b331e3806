/*
 * Shows an integer as sprite digits, with one Image per child object, drawn by SpriterNumberMgr.
 * setNumber records the value and draws it at once if the manager exists. Update redraws whenever
 * the recorded value differs from curnums, the value it last drew, so a value set while the
 * manager was missing still appears once the manager exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpriteNumber : MonoBehaviour
{
    public UiMgr.NumSpriteEnum color;
    private Image[] NumImage;
    public bool beCell;
    public bool beShowZero = false;//是否显示0;

    private int nums;
    /// <summary>
    /// Starts at -1 so the first Update draws even when the number is 0.
    /// </summary>
    private int curnums = -1;

    void Awake()
    {
        // Digit images are gathered once in Awake, so children added later are not used. With no
        // children NumImage stays null and nothing is ever drawn.
        int childCount = transform.childCount;
        if (childCount != 0)
        {
            NumImage = new Image[childCount];
            for (int i = 0; i < childCount; i++)
            {

                NumImage[i] = transform.GetChild(i).GetComponent<Image>();
            }      
        }
    }
    void Update()
    {   
        if (NumImage != null&&curnums != nums)
        {
            curnums = nums;
            if (SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
            }           
        }
        
    }

    public void setNumber(int num)
    {
        nums = num;
        if (NumImage != null)
        {  
            if(SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(num, NumImage, color, beCell, beShowZero);
            }
        }
    }

    /// <summary>
    /// The float is truncated toward zero: 3.9 shows 3 and -3.9 shows -3.
    /// </summary>
    public void setNumber(float num)
    {
        nums = (int)num;
        if (NumImage != null)
        {
            if (SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
            }
        }
    }
}
