/*
 * Base class for panels: enabling registers the panel's depth and pushes a back action that calls
 * BtnBack onto UiMgr.PanelAction, and disabling pops the last action and depth. Subclasses
 * override BtnBack.
 */
using UnityEngine;

public class FormBase : MonoBehaviour
{
    /// <summary>
    /// 是否销毁后删除界面额外操作,否则关闭界面
    /// </summary>
    public bool BeDestroyClose;

    void OnEnable(){
		UiDepth.self.SetPanelDepthOrder(gameObject);
		UiMgr.self.PanelAction.Add(()=>{
			BtnBack();
		});
	}
	void OnDisable(){
		UiDepth.self.RemovePanelDepthOrder();
		if(UiMgr.self.PanelAction.Count >= 1){
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
		}
	}
	public virtual void BtnBack(){
	}
    /// <summary>
    /// 销毁后关闭界面,返回是否已经删除
    /// </summary>
    public bool DestroyClose()
    {
        // Destroys only when BeDestroyClose is set; a false return tells the caller to close the
        // panel some other way.
        if (this.BeDestroyClose)
        {
            DestroyObject(gameObject);
            return true;
        }
        return false;
    }
}
