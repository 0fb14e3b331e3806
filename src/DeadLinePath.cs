/*
 * Rebuilds its curve on each enable, so moved control transforms take effect the next time it is
 * turned on.
 */
using UnityEngine;

public class DeadLinePath : BezierPathBase {

    [System.NonSerialized]
    public Transform thisTF;

    private void Awake()
    {
        thisTF = transform;
        
    }

    void OnEnable ()
    {
        threePoints = GetThreePoint(pathPointTFs);
        realPoints = MyBezier.GetBezier(threePoints);
    }
}
