/*
 * Confirmation popup for leaving a level: both buttons share one click handler that plays the back
 * sound and then dispatches on the clicked object. Back only hides the popup. OK hides the stop
 * panel and the popup and calls TimeScale.SetPause(false). It then opens the endless settlement
 * panel, first restoring music and voice volume when all sound is on, or otherwise returns to the
 * chapter view.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackMainMenuTip : MonoBehaviour
{
    public Button btnBack;
    public Button btnOK;
    public void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnOK.gameObject).onClick = OnButtonClick;
    }

    private void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnOK.gameObject)
        {
            BtnOK();
        }
    }
    private void BtnBack()
    {
        this.gameObject.SetActive(false);
    }
    private void BtnOK()
    {
        GamePanel.self.stopPanel.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        if (Data.self.endlessMode)
        {
            if (SoundEffectMgr.self.beAllSoundPlay)
            {
                SoundEffectMgr.self.SetBgAudioVolume(1f);
                SoundEffectMgr.self.SetSpeakAudioVolume(1f);
            }
            PanelEndLessSettle.OpenPanel();
        }
        else
        {
            GamePanel.self.GoBackCapter();
        }
    }
}
