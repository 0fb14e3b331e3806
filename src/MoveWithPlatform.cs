/*
 * Keeps this object pinned to a target transform's position while SetMove has given it one. A null
 * target, whether passed in or destroyed later, stops following and snaps the object to the world
 * origin.
 */
using UnityEngine;

public class MoveWithPlatform : MonoBehaviour
{
    Transform targetTF;
    Transform myTF;
    bool isMoving;

    void Awake()
    {
        myTF = transform;
        isMoving = false;
    }

    void Update()
    {
        if (!isMoving) return;
        if (targetTF == null)
        {
            isMoving = false;
            myTF.position = Vector3.zero;
            return;
        }
        myTF.position = targetTF.position;
    }

    public void SetMove(Transform target)
    {
        if (target != null)
        {
            targetTF = target;
            isMoving = true;
        }
        else
        {
            isMoving = false;
            myTF.position = Vector3.zero;
        }
    }
}
