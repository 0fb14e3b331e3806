/*
 * Samples a three-point Bezier curve into a fixed 11-point array.
 */
using UnityEngine;

public static class MyBezier
{

    public static Vector3[] GetBezier(Vector3[] controlPoints)
    {
        int num = 50;

        Vector3[] vectors = new Vector3[11];

        int curI = 0;

        // i runs from 0 to 50 and every fifth value is used, giving t = 0, 0.1, ..., 1;
        // controlPoints needs at least three entries.
        for (int i = 0; i <= num; i++)
        {
            if(i % 5 == 0)
            {
                float t = (float)i / num;
                vectors[curI] = CalculateCubicBezierPoint(t, controlPoints[0], controlPoints[1], controlPoints[2]);
                curI += 1;
            }            
        }

        return vectors;
    }

    private static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // Quadratic form (1-t)²p0 + 2t(1-t)p1 + t²p2; at t = 0.5 it yields 0.25p0 + 0.5p1 +
        // 0.25p2.
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;        
        float ut2 = t * u;
        Vector3 p = uu * p0;
        p += 2 * ut2 * p1;
        p += tt * p2;
        return p;
    }
}
