/*
 * Base for UI panels. Subclasses pass button objects to AddBtnEventListener so their clicks reach
 * the overridable OnButtonClick, and SetBtnBack hands the overridable BtnBack to a UIMgrControl on
 * the same object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelBase : MonoBehaviour
{
    public PanelInAni panelInAni;

    [NonSerialized]
    public bool beInAniOver;

    [NonSerialized]
    public bool canClick;

    public void SetBtnBack() {
        // The UIMgrControl lookup is cached after the first call. If none is attached, nothing is
        // registered.
        if (uiMgrControl == null) {
            uiMgrControl = transform.GetComponent<UIMgrControl>();
        }
        if (uiMgrControl) {
            uiMgrControl.SetBtnBack(BtnBack);
        }
    }
    private UIMgrControl uiMgrControl;

    [NonSerialized]
    public bool bePanelAni;

    [NonSerialized]
    public bool bePanelAniOver;

    protected void AddBtnEventListener(GameObject[] btns)
    {
        for (int i = 0; i < btns.Length; ++i)
        {
            EventTriggerListener.Get(btns[i]).onClick = OnButtonClick;
        }
    }

    protected virtual void OnButtonClick(GameObject go)
    {
        
    }

    public virtual void BtnBack()
    {

    }
}
