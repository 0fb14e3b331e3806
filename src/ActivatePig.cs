/*
 * Opens a door when the player first walks into this trigger. Once the linear rotation tween
 * finishes, it switches enemy creation to free mode, turns on attack mode and wakes the pigs into
 * animator state 3. CheckPigPosition ranks the pigs by x, largest first. It compares the leading
 * pig's z with a camera corner, freezing all pigs when the leader runs past that line and giving
 * them guideRunSpeed again once it is back inside. The static self is set in Start, and
 * cancelCheckSpeed lets other code stop that speed check.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ActivatePig : MonoBehaviour {

    public static ActivatePig self;
    [Header("待触发的三只小猪")]
    public MonsterPig[] threePigList;
    [CNName("打开的门", false)]
    public GameObject openDoor;
    [CNName("门打开角度", false)]
    public Vector3 doorEndPos;
    [CNName("门打开时间", false)]
    public float doorRotateTime;

    bool isTriggered;
    /// <summary>
    /// Holds one x per pig for sorting, so the ranking in CheckPigPosition assumes threePigList has
    /// three entries.
    /// </summary>
    List<float> threePigXPos = new List<float>(3) { 0, 0, 0 };
    /// <summary>
    /// True while the pigs are frozen, so the next check waits for the leader to come back into
    /// view instead of freezing them again.
    /// </summary>
    bool isSetGameRunSpeed;
    [System.NonSerialized]
    public bool cancelCheckSpeed;

    void Start () {
        self = this;
	}
	
	void LateUpdate () {

	}
    void OnTriggerEnter(Collider other)
    {
        // Only player-layer colliders start the door, and only before the tween has completed
        // once.
        if (other.gameObject.layer == Data.self.playerLayer && !isTriggered)
        {
            ActivePig();
        }

    }

    void ActivePig()
    {
        openDoor.transform.DORotate(doorEndPos, doorRotateTime).SetEase(Ease.Linear).OnComplete(() => {
            isTriggered = true;
            ChapterMgr.self.CurEnemyCreatType = EnemyCreatType.Freedom;
            Data.self.isAttackMode = true;
            for (int i = 0; i < threePigList.Length; i++)
            {
                threePigList[i].gameObject.SetActive(true);
                threePigList[i].GetAnimator().SetInteger("PigStateI", 3);
            }
        });
    }

    void CheckPigPosition()
    {
        if (cancelCheckSpeed)
        {
            return;
        }

        for (int i = 0; i < threePigList.Length; i++)
        {
            threePigXPos[i] = threePigList[i].myTF.position.x;
        }

        // Sorts in descending order, so index 0 is the largest x; for x values of 4, 1 and 7 the
        // ranks come out as 1, 2 and 0.
        threePigXPos.Sort((float a, float b) =>
        {
            return b.CompareTo(a);
        });

        // Pigs sharing the same x both get the first matching index, so two pigs can hold the same
        // rank.
        for (int i = 0; i < threePigList.Length; i++)
        {
            // Each pig's rank is the index of its own x in the sorted list.
            threePigList[i].curPosition = threePigXPos.IndexOf(threePigList[i].myTF.position.x);

        }

        if (isSetGameRunSpeed)
        {
            for (int i = 0; i < threePigList.Length; i++)
            {
                if (threePigList[i].curPosition == 0)
                {
                    if (threePigList[i].myTF.position.z <= CameraMgr.self.GetCorners(70)[1].z)
                    {
                        Debug.Log("第一只猪入屏");
                        for (int a = 0; a < threePigList.Length; a++)
                        {
                            threePigList[a].SetSpeed(true, threePigList[a].guideRunSpeed);
                        }
                        isSetGameRunSpeed = false;
                    }

                }
            }

        }
        else
        {
            for (int i = 0; i < threePigList.Length; i++)
            {
                if (threePigList[i].curPosition == 0)
                {
                    if (threePigList[i].myTF.position.z > CameraMgr.self.GetCorners(70)[1].z)
                    {
                        Debug.Log("第一只猪超屏   "+threePigList[i].name + "  "+ threePigList[i].myTF.position.z);
                        for (int a = 0; a < threePigList.Length; a++)
                        {
                            threePigList[a].SetSpeed(true, 0);
                        }

                        isSetGameRunSpeed = true;
                    }

                }
            }
        }

    }
}
