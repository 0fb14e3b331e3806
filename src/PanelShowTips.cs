/*
 * Queues text tips and shows them one at a time. ShowWordTips activates the panel and appends to
 * the queue. Update spawns the oldest queued tip from the UI pool, at most once every showWordCD
 * seconds. Each spawned tip recycles itself when its ShowWordTip callback fires. Disabling the
 * panel drops the queue and resets the cooldown, and HideAll recycles every live tip and hides the
 * panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class PanelShowTips : MonoBehaviour {

    public RectTransform rectTrans;
    
    [CNName("角色升级动画展示")]
    public GameObject showRoleUpLvAni;
    [CNName("提示文字展示")]
    public GameObject showWordTips;

    List<GameObject> specialAniList = new List<GameObject>();
    List<string> words = new List<string>();

    public float showWordCD = 0.2f;
    float showWordTm;


    void Update()
    {
        // With the 0.2 s default, three tips queued together spawn at t, t+0.2 and t+0.4.
        // OnDisable sets showWordTm to 0, so the first tip after reopening spawns at once.
        if (words.Count > 0 && Tool.time >= showWordTm)
        {
            showWordTm = showWordCD + Tool.time;
            SpawnWordTips(words[0]);
            words.RemoveAt(0);
        }
    }
    
    private void OnDisable()
    {
        showWordTm = 0;
        words.Clear();
        showRoleUpLvAni.SetActive(false);
    }
    public void ShowRoleUpLvAni()
    {
        // Turning the object off and on restarts the level-up animation even if it is already
        // showing.
        gameObject.SetActive(true);
        showRoleUpLvAni.SetActive(false);
        showRoleUpLvAni.SetActive(true);
    }
    public void ShowWordTips(string word)
    {
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        words.Add(word);
    }

    void SpawnWordTips(string word)
    {
        GameObject go = Data.self.uiPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform);
        // Each tip is placed at rectTrans's anchored x and y, with z forced to 0.
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(go);

        gameObject.SetActive(true);
        go.GetComponent<ShowWordTips>().ShowWordTip(word, () =>
        {
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        });
    }

    void checkRoleUpLvAni()
    {
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            // Recycles tips whose parent is inactive, and hides the panel once none remain.
            if (!go.transform.parent.gameObject.activeSelf)
            {
                specialAniList.Remove(go);
                Pool.SetRecycleOrDestroy(go);
            }
        }
        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    public void HideAll()
    {
        // The loop walks backwards because entries are removed while looping.
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        }
        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }


}
