using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 路径插值器. PathController adds the points (position, rotation, time, PathPointItem) and starts it; every frame
/// it moves this transform through them on a Hermite curve (PathEnum.曲线) or on straight lines (PathEnum.直线),
/// and MovePathControl copies that motion onto the mover. With beMoveTime the point times are seconds (scaled by
/// speed changes); otherwise it travels speed units per second along the path. Reaching a point applies the
/// PathPointItem's stop, speed and acceleration and calls the point callback; a ONCE path calls the end callback
/// at its last point, a LOOP path starts over.
/// </summary>
public class PathInterpolator : MonoBehaviour
{
    class Node
    {
        public Vector3 pos;
        public Quaternion rot;
        public float time;
        public PathPointItem item;
    }
    readonly List<Node> nodes = new List<Node>();
    PathEnum pathEnum;
    eWrapMode wrapMode;
    bool beRotations, beMoveTime, beRunning, beStop, beClosed;
    float startSpeed, speed, aSpeed, aSpeedTime, stopTime, curTime;
    int nextPointI, runI;
    Transform parentTarget;//跟随这条路径移动的物体(由MovePathControl复制位移)
    OnEndCallback onEnd;
    OnPointCallback onPoint;

    /// <summary>
    /// 清空路径点
    /// </summary>
    public void Reset()
    {
        nodes.Clear();
        beRunning = false;
        beClosed = false;
    }

    public void SetPathEnum(PathEnum pathEnum)
    {
        this.pathEnum = pathEnum;
    }

    /// <summary>
    /// Points must come in time order. easeInOut is (0,1) from every caller: no easing.
    /// </summary>
    public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut, PathPointItem item)
    {
        nodes.Add(new Node { pos = pos, rot = quat, time = timeInSeconds, item = item });
    }

    /// <summary>
    /// Closes the loop with a copy of the first point at joiningPointTime; the copy has no PathPointItem.
    /// </summary>
    public void SetAutoCloseMode(float joiningPointTime)
    {
        if (nodes.Count == 0) return;
        nodes.Add(new Node { pos = nodes[0].pos, rot = nodes[0].rot, time = joiningPointTime });
        beClosed = true;
    }

    public void StartInterpolation(OnEndCallback endCallback, bool bRotations, eWrapMode mode, bool beMoveTime, float speed, Transform parentTarget)
    {
        onEnd = endCallback;
        beRotations = bRotations;
        wrapMode = mode;
        this.beMoveTime = beMoveTime;
        startSpeed = this.speed = speed;
        this.parentTarget = parentTarget;
        aSpeedTime = stopTime = curTime = 0;
        nextPointI = 0;
        beStop = false;
        // A callback that restarts this path is told apart from the run that called it.
        runI++;
        beRunning = nodes.Count > 0;
        if (beRunning) SetPose(0);
    }

    public void SetTargetParent(Transform parentT)
    {
        parentTarget = parentT;
    }

    public void SetStop(bool stop)
    {
        beStop = stop;
    }

    public void SetOnEndCallback(OnEndCallback back)
    {
        onEnd = back;
    }

    public void SetOnPointCallBack(OnPointCallback back)
    {
        onPoint = back;
    }

    void Update()
    {
        if (!beRunning || beStop) return;
        float dt = Tool.deltaTime;
        // 到达该点后停留一下
        if (stopTime > 0)
        {
            stopTime -= dt;
            return;
        }
        if (aSpeedTime > 0)
        {
            speed += aSpeed * dt;
            aSpeedTime -= dt;
        }
        if (beMoveTime) curTime += startSpeed != 0 ? dt * speed / startSpeed : dt;
        else curTime += GetTimeStep(speed * dt);

        // Points passed this frame, in order; a stop point holds the mover on itself.
        while (nextPointI < nodes.Count && curTime >= nodes[nextPointI].time)
        {
            Node node = nodes[nextPointI++];
            if (node.item == null) continue;
            PathPointItem item = node.item;
            if (item.stopTimeT == StopTimeType.到达该点后停留一下 && item.StopTime > 0)
            {
                curTime = node.time;
                stopTime = item.StopTime;
            }
            if (item.BeChangeSpeed) speed = item.Speed;
            if (item.BeASpeed)
            {
                aSpeed = item.ASpeed;
                aSpeedTime = item.ASpeedTime;
            }
            int run = runI;
            if (onPoint != null) onPoint(item);
            // The callback may have ended this path or started another on it.
            if (run != runI || !beRunning) return;
            if (stopTime > 0) break;
        }

        float duration = nodes[nodes.Count - 1].time;
        if (curTime >= duration)
        {
            if (wrapMode == eWrapMode.LOOP && duration > 0)
            {
                curTime -= duration;
                nextPointI = 0;
            }
            else
            {
                SetPose(duration);
                beRunning = false;
                if (onEnd != null) onEnd();
                return;
            }
        }
        SetPose(curTime);
    }

    void SetPose(float t)
    {
        transform.position = GetHermiteAtTime(t);
        if (beRotations) transform.rotation = GetRotationAtTime(t);
    }

    /// <summary>
    /// Path time that covers the given distance from the current time, from the local rate of the curve.
    /// </summary>
    float GetTimeStep(float distance)
    {
        const float h = 0.01f;
        float rate = (GetHermiteAtTime(curTime + h) - GetHermiteAtTime(curTime)).magnitude / h;
        if (rate < 0.0001f) return distance > 0 ? h : 0;
        return distance / rate;
    }

    int GetSegment(float t)
    {
        int i = 0;
        while (i < nodes.Count - 2 && t >= nodes[i + 1].time) i++;
        return i;
    }

    /// <summary>
    /// Position at path time t, clamped to the first and last points.
    /// </summary>
    public Vector3 GetHermiteAtTime(float t)
    {
        if (nodes.Count == 0) return transform.position;
        int last = nodes.Count - 1;
        if (t <= nodes[0].time) return nodes[0].pos;
        if (t >= nodes[last].time) return nodes[last].pos;
        int i = GetSegment(t);
        float s = (t - nodes[i].time) / (nodes[i + 1].time - nodes[i].time);
        Vector3 p0 = nodes[i].pos, p1 = nodes[i + 1].pos;
        if (pathEnum == PathEnum.直线) return Vector3.Lerp(p0, p1, s);
        float s2 = s * s, s3 = s2 * s;
        return (2 * s3 - 3 * s2 + 1) * p0 + (s3 - 2 * s2 + s) * GetTangent(i) + (-2 * s3 + 3 * s2) * p1 + (s3 - s2) * GetTangent(i + 1);
    }

    /// <summary>
    /// Half the vector between the neighbours; a closed path wraps round its joining point, an open one repeats its ends.
    /// </summary>
    Vector3 GetTangent(int i)
    {
        int last = nodes.Count - 1;
        Vector3 prev = i > 0 ? nodes[i - 1].pos : (beClosed ? nodes[last - 1].pos : nodes[0].pos);
        Vector3 next = i < last ? nodes[i + 1].pos : (beClosed ? nodes[1].pos : nodes[last].pos);
        return (next - prev) * 0.5f;
    }

    Quaternion GetRotationAtTime(float t)
    {
        int last = nodes.Count - 1;
        if (t <= nodes[0].time) return nodes[0].rot;
        if (t >= nodes[last].time) return nodes[last].rot;
        int i = GetSegment(t);
        return Quaternion.Slerp(nodes[i].rot, nodes[i + 1].rot, (t - nodes[i].time) / (nodes[i + 1].time - nodes[i].time));
    }
}
