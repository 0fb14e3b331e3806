/*
 * Shows Payment's about text while active. Enabling pushes an exit callback onto
 * UiMgr.self.PanelAction, and disabling pops the last entry on the assumption that it is this
 * panel's. Exiting plays the back sound and re-shows optionTF.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameAbout : MonoBehaviour
{
    public Transform optionTF;
    public Text aboutText;
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(delegate { exitPanel(); });
        aboutText.text = Payment.GetInstance.GetAbout();
    }
    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }
    public void openPanel()
    {
        gameObject.SetActive(true);
    }
    public void exitPanel()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);
        optionTF.gameObject.SetActive(true);
    }

}
