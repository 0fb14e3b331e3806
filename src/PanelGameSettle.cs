/*
 * Keeps a pause-while-open panel alive across scene loads. Enabling it pauses the game and
 * registers exitPanel on UiMgr's PanelAction list; disabling it unpauses and removes that list's
 * last entry.
 */
using UnityEngine;

public class PanelGameSettle : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() => {

            exitPanel();
        });
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);

    }


    public void exitPanel()
    {
        gameObject.SetActive(false);
    }
}
