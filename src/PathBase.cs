/*
 * Moves a transform along the world positions of its path markers with a DOTween path tween, and
 * draws that path as gizmos in the editor.
 */
using DG.Tweening;
using UnityEngine;

public class PathBase : MonoBehaviour
{
    public Transform[] pathPointTFs = new Transform[0];
    private Vector3[] pathPoints;

    public PathType pathType = PathType.CatmullRom;

    public bool isClosePath;

    public float duation;

    public Tween SetPathMove(Transform moveTF)
    {
        // Positions are read at call time, so markers that have moved are picked up. At least one
        // marker is needed because the mover is snapped to the first.
        pathPoints = new Vector3[pathPointTFs.Length];
        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = pathPointTFs[i].position;
        }
        moveTF.position = pathPoints[0];
        // Linear easing gives constant speed over duation seconds; the caller keeps the returned
        // tween.
        Tween twe = moveTF.DOPath(pathPoints, duation, pathType).SetEase(Ease.Linear).SetOptions(isClosePath);
        return twe;
    }

    void OnDrawGizmos()
    {
        if (pathPointTFs.Length <= 1)
        {
            return;
        }

        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if(pathPointTFs[i] == null)
            {
                return;
            }
        }

        // A closed path repeats the first point at the end so the gizmo line returns to the start.
        // Drawing is skipped for fewer than two markers or for any null marker.
        Vector3[] v3 = new Vector3[pathPointTFs.Length + (isClosePath ? 1 : 0)];

        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            v3[i] = pathPointTFs[i].position;
        }
        if (isClosePath)
        {
            v3[v3.Length - 1] = v3[0];
        }

        Gizmos.color = Color.red;

        if(pathType == PathType.Linear)
        {
            Tool.SetDrawGizmosStraight(v3);
        }else
        {
            Tool.SetDrawGizmosCurved(v3);
        }
    }
}
