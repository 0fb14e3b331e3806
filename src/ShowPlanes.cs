/*
 * Keeps at most one instantiated plane model per role index, creating each on first request. It
 * also shows the UI plane for a chosen index while hiding all the others.
 */
using UnityEngine;

// 飞机模型角色移动
public class ShowPlanes : MonoBehaviour
{
    public Transform[] uiPlane;                // 面板上显示的飞机
    public Transform[] planesItems;            // 飞机Items
    private Transform[] planes = new Transform[Data.MaxFollowC]; 
    #region 初始化
    void Awake()
    {
        ShowRole(Data.self.curFollowCI);       // 设置飞机
    }

    void ShowRole(int planeI)
    {
        // The clone is kept in planes and created only once, then parented under its planesItems
        // slot; false makes it keep its local transform.
        if (planes[planeI] == null)
        {
            planes[planeI] = Instantiate(Data.self.UiRole_Plane[planeI]);      // 克隆
            planes[planeI].SetParent(planesItems[planeI], false);
        }
    }
    #endregion

    public void showPlanes(int roleI)
    {
        // Deactivates every uiPlane entry, then activates only roleI's entry after making sure its
        // model exists.
        hideTanks();
        ShowRole(roleI);
        uiPlane[roleI].gameObject.SetActive(true);
    }

    void hideTanks()
    {
        for (int i = 0; i < uiPlane.Length; i++)
        {
            uiPlane[i].gameObject.SetActive(false);
        }
    }
}
