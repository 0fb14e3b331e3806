/*
 * Starts an elevator ride once, when the player enters. It shows the doors and extra objects,
 * starts the parent ElevatorMove, hides itself, and ties the player and FollowC to the moving
 * platform. When the ride ends, doors[1] is hidden and the player and FollowC are detached.
 */
using UnityEngine;

public class ElevatorStart : MonoBehaviour {

    public GameObject[] doors;
    bool isEnter;

    ElevatorMove move;

    public GameObject[] others;

    private void Awake()
    {
        ShowDoors(false);
        SetOthers(false);
        isEnter = false;
        move = GetComponentInParent<ElevatorMove>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer || isEnter)
        {
            return;
        }

        if (other.gameObject.GetComponent<Player>() != null)
        {
            isEnter = true;
            SetMove();
        }
    }

    public void SetMove()
    {
        SetOthers(true);
        ShowDoors(true);
        // The arrival callback uses doors[1], so doors needs at least two entries.
        move.Active(()=> {
            doors[1].SetActive(false);
            Player.self.SetAboutPlane(false, null);
            FollowC.self.myTF.SetParent(null);
        });
        gameObject.SetActive(false);
        // The player is told about the moving platform and FollowC is parented to it, so both ride
        // along.
        Player.self.SetAboutPlane(true, move);
        Data.self.objectPool.move.SetMove(move.myTF);
        FollowC.self.myTF.SetParent(move.myTF);
        FollowC.self.SetState(FollowC.StateEnum.Follow);
    }

    void ShowDoors(bool isShow)
    {
        for(int i = 0; i < this.doors.Length; i++)
        {
            doors[i].SetActive(isShow);
        }
    }
    void SetOthers(bool isShow)
    {
        for (int i = 0; i < others.Length; i++)
        {
            others[i].SetActive(isShow);
        }
    }
}
