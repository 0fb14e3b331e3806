// Stand-in for Unity's UnityEngine.Events: the parameterless UnityAction delegate and UnityEvent.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        // Runs a snapshot, so listeners added while invoking wait for the next Invoke.
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }
}
