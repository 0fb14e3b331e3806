/*
 * Takes an enemy off physics, cancels its current move tween and sends it along the DeadLinePath
 * on the same object, turning it toward each next waypoint. At the end, gravity and rotation are
 * restored, the time scale goes back to 1, and both the enemy and this object are deactivated.
 */
using DG.Tweening;
using UnityEngine;

public class DeadLine : MonoBehaviour {

    DeadLinePath deadLinePath;
    Enemy target;

    private void Awake()
    {
        if (deadLinePath == null)
        {
            deadLinePath = GetComponent<DeadLinePath>();
        }

        target = null;
    }
    
    public void SetDeadMove(Enemy enemy)
    {
        gameObject.SetActive(true);
        target = enemy;
        target.myRigidbody.useGravity = false;
        target.myRigidbody.velocity = Vector3.zero;
        if (target.moveTween != null)
        {
            target.moveTween.Kill();//打断现在的移动
        }

        target.moveTween = deadLinePath.SetPathMove(target.myTF).OnWaypointChange((int x) =>
        {
            // Guards the waypoint index against the end of realPoints.
            if (x <= deadLinePath.realPoints.Length - 1)
                target.lookQua = Quaternion.LookRotation(deadLinePath.realPoints[x] - target.myTF.position);
        }).OnComplete(() =>
        {
            target.moveTween = null;
            target.myRigidbody.useGravity = true;
            target.myTF.eulerAngles = Vector3.zero;
            Time.timeScale = 1;
            target.gameObject.SetActive(false);
            gameObject.SetActive(false);
        });
    }
}
