/*
 * Enters endless mode from a button: btnWujin sets the endless flag and runs goIntoLevel, which
 * waits for loadScene to finish before opening the game panel. loadScene shows the loading panel,
 * waits for the EndLessMode scene to load, then sets up the chapter and endless managers and
 * spawns the player and follower at the loaded scene's StartPoint.
 */
using UnityEngine;
using System.Collections;

public class BtnEndless : MonoBehaviour 
{
    public void btnWujin()
    {
        Data.self.endlessMode = true;
        StartCoroutine(goIntoLevel());
    }

    IEnumerator goIntoLevel()
    {
        yield return StartCoroutine(this.loadScene("EndLessMode"));
        GamePanel.OpenPanel();
    }
    IEnumerator loadScene(string levelstr)
    {
        UiMgr.self.panelLoading.openPanel();


        WeatherMgr.Instance.Init();
        System.GC.Collect();

        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.LoadScene(levelstr));
        // Everything below needs the new scene, because the StartPoint lookups and spawns run
        // against it.
        yield return LoadCoroutine;

        ChapterMgr.self.SetInitData();

        // Pre-spawns the last player entry, inactive, when that tank is not owned; the null check
        // keeps it to one copy.
        if (!GameDataSave.BeHas(RoleType.T_Tank, Data.MaxPlayer - 1) && GamePlayers.self.tryGameObj == null)
        {
            GamePlayers.self.tryGameObj = (GameObject)GameObject.Instantiate(GamePlayers.self.players[Data.MaxPlayer - 1], Vector3.zero, Quaternion.identity);
            GamePlayers.self.tryGameObj.SetActive(false);
        }
        EndLessModeMgr.Instance.Init();
        GameObject.Instantiate(GamePlayers.self.players[Data.self.curPlayerI], GameObject.Find("StartPoint").transform.position, Quaternion.identity);
        Player.self.IsShiYong = false;
        GameObject.Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);

        PanelLevelGoalEndLess.self.exitPanel();
        PanelSelectChapter.self.gameObject.SetActive(false);
        GamePanel.OpenPanel();
        // Clears the per-run reward counts.
        for (int i = 0; i < Data.self.endLessRewardItemData.Length; i++)
        {
            Data.self.endLessRewardItemData[i] = 0;
        }

    }

    

}
