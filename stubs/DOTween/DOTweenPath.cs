// Stand-in for DOTween Pro's DOTweenPath component: only the waypoint list set in the inspector.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
