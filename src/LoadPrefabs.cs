/*
 * In Awake, gives each panel root its own pair of sorting orders, then moves every panel prefab
 * under the UI canvas, hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadPrefabs : MonoBehaviour
{
    public Transform[] panelPrefabs;
    public Transform[] panelRTFs;
    
    private void Awake()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            Canvas canvas = panelRTFs[i].GetComponent<Canvas>();
            if(panelRTFs[i].GetComponent<GraphicRaycaster>()==null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }
            // Panel i's canvas takes 2*i and all its child renderers, inactive ones included, take
            // 2*i+1; for example i=2 gives 4 and 5. Each panel's renderers then sit above their
            // own canvas and below the next panel.
            canvas.sortingOrder = 2*i;
            Renderer[] childRenders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            int order = 2*i+1;
            for(int j=0;j<childRenders.Length;j++)
            {
                childRenders[j].sortingOrder = order;
            }
        }
        loadPanelPrefabs();
    }

    //加载预置体数据
    private void loadPanelPrefabs()
    {
        for (int i = 0; i < panelPrefabs.Length; i++)
        {
            // Passing false keeps the prefab's local layout rather than its world position.
            panelPrefabs[i].SetParent(UiMgr.self.uiCanvas.transform, false);//给预置体设置父物体
            panelPrefabs[i].gameObject.SetActive(false);//初始化关闭面板
        }
    }
}
