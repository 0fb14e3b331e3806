/*
 * Moves at constant speed toward target for a time fixed in Awake, then stops and runs the
 * callback given to Active.
 */
using UnityEngine;

public class ElevatorMove : MonoBehaviour {
    [System.NonSerialized]
    public Transform myTF;
    public float speed = 5;
    public Transform target;

    float moveTm = 5;//移动时间

    bool isStartMove;
    float endMoveTm;
    System.Action afterMoveAction;
    Vector3 dir;

    private void Awake()
    {
        myTF = transform;
        isStartMove = false;
        dir = target.position - myTF.position;
        // Duration is distance over speed, so 20 units at speed 5 gives 4 s. Because stopping is
        // by time, the last frame can carry the elevator slightly past target.
        moveTm = dir.magnitude / speed;
    }

    public void Update()
    {
        if (!isStartMove) return;

        myTF.Translate(dir.normalized * speed * Tool.deltaTime, Space.World);

        if (Tool.time >= endMoveTm)
        {
            isStartMove = false;
            if(afterMoveAction != null)
                afterMoveAction();
        }
    }

    public void Active(System.Action afterMove)
    {
        endMoveTm = moveTm + Tool.time;
        isStartMove = true;

        afterMoveAction = afterMove;
    }

    public float GetSpeedZ()
    {
        return (dir.normalized * speed).z;
    }
}
