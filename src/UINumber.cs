/*
 * Shows a pooled damage number that rises from the hit point over showTime and then goes back to
 * the pool. Each frame it is placed by projecting the world point through the main camera into the
 * UI camera's space.
 */
using UnityEngine;

/// <summary>
/// 伤害飘字: 从uiPool取出后显示伤害数字, 在受击点上方飘起, 显示时间到后回收.
/// </summary>
public class UINumber : MonoBehaviour
{
    [CNName("图片数字")]
    public SpriteNumber imaNum;
    [CNName("显示时间")]
    public float showTime = 0.8f;
    [CNName("上飘高度")]
    public float upHeight = 2f;

    private Vector3 worldPos;   //受击点(世界坐标)
    private float curTime;

    /// <summary>
    /// 设置显示的数字; 此时物体位于池子给的世界坐标
    /// </summary>
    public void SetImaNum(int num)
    {
        imaNum.setNumber(num);
        // The hit point is read here, so the object must already be placed before this call.
        // Update then moves it in UI-camera space, which no longer matches this point.
        worldPos = transform.position;
        curTime = 0;
    }

    void Update()
    {
        curTime += Tool.deltaTime;
        if (curTime >= showTime || Camera.main == null)
        {
            Pool.SetRecycleOrDestroy(gameObject);
            return;
        }
        // 与血条相同: 世界点→屏幕点→UI相机空间
        Vector3 result = Camera.main.WorldToScreenPoint(worldPos + new Vector3(0, upHeight * curTime / showTime, 0));
        result = UiMgr.self.UICamera.ScreenToWorldPoint(result);
        result.z = 1;
        transform.position = result;
    }
}
