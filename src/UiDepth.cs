/*
 * Sets canvas sorting orders so that non-UI renderers inside UI panels draw just above their
 * panel. It can also turn off raycast hits on decorative Text, Image and RawImage elements. At
 * Start it handles the configured panels and records each one's renderer order for later
 * SetChangeRendersDepth calls. SetPanelDepthOrder and RemovePanelDepthOrder keep a counter that
 * stacks each newly opened panel above the previous one. self points to the last instance to run
 * Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using KV;


public class UiDepth : MonoBehaviour
{
    public static UiDepth self;
    /// <summary>
    /// 渲染的层级
    /// </summary>
    [System.NonSerialized]
    public int PanelDepthOrder;
    /// <summary>
    /// UI页面的Renders(用来在UI页面显示的时候改变其他UI上方的一些Renders)
    /// </summary>
    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();
    /// <summary>
    /// (图片，字点击射线取消)
    /// </summary>
    [CNName("图片，字点击射线取消")]
    public bool beChangeRaycastTarget;
    /// <summary>
    /// (修改显示层次)
    /// </summary>
    [CNName("修改显示层次")]
    public bool beDepthPanel;
    /// <summary>
    /// (需要把RectTransform一并发过来)
    /// </summary>
    public RectTransform[] panelRTFs;

    #region 帮助
    private void Awake()
    {
        self = this;
    }

    void Start()
    {
        if (beChangeRaycastTarget)
        {
            SetRaycastTarget();
        }
        if (beDepthPanel)
        {
            DepthPanel();
        }
    }

    private void DepthPanel()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            // Each panel needs a Canvas; a GraphicRaycaster is added if missing so the panel still
            // gets clicks.
            var canvas = panelRTFs[i].GetComponent<Canvas>();
            if (panelRTFs[i].GetComponent<GraphicRaycaster>()==null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }
            var renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            // Renderers, inactive ones included, sit one above the canvas: canvas order 3 gives
            // renderers 4.
            int panelOrder = canvas.sortingOrder + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = panelOrder;
            }
            // Dictionary.Add throws if the same RectTransform is listed twice.
            panelRenderOrderDic.Add(panelRTFs[i], panelOrder);
        }
    }
    #endregion
    /// <summary>
    /// 改变渲染层(暂时只调用的地方 UI页面的开启)
    /// </summary>
    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        // Throws KeyNotFoundException for a panel that DepthPanel did not register.
        int panelOrder = panelRenderOrderDic[panelRTF];
        for (int j = 0; j < renders.Length; j++)
        {
            renders[j].sortingOrder = panelOrder;
        }
    }
    /// <summary>
    /// 设置页面层级(在游戏界面进行排除集命层级进行UI操作的时候使用)
    /// </summary>
    public void SetPanelDepthOrder(GameObject obj)
    {
        var canvas = obj.GetComponent<Canvas>();
        if (obj.GetComponent<GraphicRaycaster>() == null)
        {
            obj.gameObject.AddComponent<GraphicRaycaster>();
        }

        // The canvas takes an even order and its renderers the next odd one: the first call gives
        // 2 and 3, the second 4 and 5. Panels therefore never share orders. Lowering the counter
        // later does not change orders already set.
        PanelDepthOrder++;
        canvas.sortingOrder = 2 * PanelDepthOrder;
        var renders = obj.GetComponentsInChildren<Renderer>(true);
        int panelOrder = 2 * PanelDepthOrder + 1;
        for (int j = 0; j < renders.Length; j++)
        {
            renders[j].sortingOrder = panelOrder;
        }
    }
    /// <summary>
    /// 减少页面层级
    /// </summary>
    public void RemovePanelDepthOrder()
    {
        PanelDepthOrder--;
    }
    #region 图片，字射线取消
    private void SetRaycastTarget()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            ChangeRaycastTarget(panelRTFs[i].transform);
        }
    }
    private void ChangeRaycastTarget(Transform obj)
    {
        for (int i = 0; i < obj.childCount; i++)
        {
            Transform child = obj.GetChild(i);

            // Interactive controls and their whole subtrees are skipped so their graphics stay
            // clickable.
            if (child.GetComponent<Toggle>() ||
                child.GetComponent<Slider>() ||
                child.GetComponent<Scrollbar>() ||
                child.GetComponent<Dropdown>() ||
                child.GetComponent<InputField>() ||
                child.GetComponent<ScrollRect>()
                )
            {
                continue;
            }

            // Text children are recursed here and again at the end of the loop, so their subtrees
            // are visited twice.
            Text t = child.GetComponent<Text>(); if (t)
            {
                t.raycastTarget = false;
                ChangeRaycastTarget(child);
            }

            // Images and RawImages on Buttons keep raycastTarget so the button still gets clicks.
            Image im = child.GetComponent<Image>(); if (im && !child.GetComponent<Button>())
            {
                im.raycastTarget = false;
            }

            RawImage rawIm = child.GetComponent<RawImage>(); if (rawIm && !child.GetComponent<Button>())
            {
                rawIm.raycastTarget = false;
            }
            ChangeRaycastTarget(child);
        }
    }
    #endregion
}
