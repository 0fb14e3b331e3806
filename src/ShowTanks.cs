/*
 * Shows one tank model at a time in a separate display, instantiating each model on first request
 * and reusing it afterwards.
 */
using UnityEngine;

public class ShowTanks : MonoBehaviour
{
    public Transform[] uiTanks;
    public Transform[] tanksItem;

    /// <summary>
    /// One lazily filled slot per player role; Awake fills only the current role.
    /// </summary>
    Transform[] tanks = new Transform[Data.MaxPlayer];

    void Awake()
    {
        ShowRole(Data.self.curPlayerI);
    }

    void ShowRole(int playerI)
    {
        if (tanks[playerI] == null)
        {
            tanks[playerI] = Instantiate(Data.self.UiRole_Tank[playerI]);
            tanks[playerI].SetParent(tanksItem[playerI], false);
        }
    }
    public void showTanks(int roleI)
    {
        hideTanks();

        uiTanks[roleI].gameObject.SetActive(true);
        ShowRole(roleI);
        // Plays the car-to-robot transform each time a role is shown, including roles already
        // spawned.
        tanks[roleI].GetComponent<UiRole>().ShowTransformCarToRobot();
    }

    void hideTanks()
    {
        for (int i = 0; i < uiTanks.Length; i++)
        {
            uiTanks[i].gameObject.SetActive(false);
        }
    }
}
