/*
 * Runs the options panel as a singleton created on demand: if self is null, OpenPanel instantiates
 * the Resources prefab under UiMgr's canvas, and Awake fills self. While enabled, the panel holds
 * an exit callback in UiMgr.self.PanelAction and a UiDepth order entry. Disabling releases both,
 * destroys the object and clears self, so each close is final and the next OpenPanel builds a
 * fresh copy. Buttons play the back sound, then toggle sound or open the help, about or more-games
 * views.
 */
using UnityEngine;

public class PanelGameOption : MonoBehaviour
{
    public static PanelGameOption self;
    public Transform panelOptoin;
    public PanelGameAbout panelAbout;
    public PanelGameHelp panelHelp;
    public Transform btnMore;
    public Transform musicOn, musicOff;

    public static void OpenPanel()
    {
        if (self == null)
        {
            GameObject go = Instantiate(Resources.Load("PanelGameOption")) as GameObject;
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the canvas.
            go.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            go.transform.GetComponent<PanelGameOption>().openPanel();
        }
        else
        {
            self.openPanel();
        }
    }

    void Awake()
    {
        self = this;
    }
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(delegate { exitPanel(); });
        // Here the icons follow the background source's volume, whereas BtnMusic sets them from
        // beAllSoundPlay.
        musicOn.gameObject.SetActive(SoundEffectMgr.self.bgAS.volume == 0 ? false : true);
        musicOff.gameObject.SetActive(SoundEffectMgr.self.bgAS.volume == 0 ? true : false);
        btnMore.gameObject.SetActive(Payment.GetInstance.HaveMoreGame() ? true : false);
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
    }
    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        UiDepth.self.RemovePanelDepthOrder();
        DestroyObject(this.gameObject);
        self = null;
    }
    public void openPanel()
    {
        gameObject.SetActive(true);
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }
    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }
    public void BtnMusic()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Turning sound back on also restarts the menu background track, and the icons are then
        // refreshed from the new beAllSoundPlay.
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetAllSoundStop();
        }
        else
        {
            SoundEffectMgr.self.SetAllSoundPlay();
            SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        }
        musicOn.gameObject.SetActive(SoundEffectMgr.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundEffectMgr.self.beAllSoundPlay);
    }
    public void BtnHelp()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelHelp.openPanel();
    }
    public void BtnAbout()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelAbout.openPanel();
    }

    public void BtnMore()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        Payment.GetInstance.ShowMoreGame();
    }
}
