/*
 * Shows Payment's help text while active. Enabling pushes an exit callback onto
 * UiMgr.self.PanelAction, and disabling pops the last entry on the assumption that it is this
 * panel's. Exiting plays the back sound and re-shows optionTF.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameHelp : MonoBehaviour
{
    public Transform optionTF;
    public Text helpTF;
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(delegate { exitPanel(); });
        helpTF.text = Payment.GetInstance.GetHelp();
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
