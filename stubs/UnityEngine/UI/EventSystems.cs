// Stand-in for Unity's UnityEngine.EventSystems: event data, the pointer handler interfaces, EventTrigger and a click dispatcher.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }

    // Receives pointer and selection events; subclasses override the callbacks they need.
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }

    public static class ExecuteEvents
    {
        // Clicks go as the event system sends them: from go up its parents, to the first object with an
        // active and enabled IPointerClickHandler (EventTrigger, Button, ...); all such handlers there are called.
        // Returns false when nothing handled the click.
        public static bool PointerClick(GameObject go, PointerEventData eventData = null)
        {
            if (eventData == null) eventData = new PointerEventData();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (mb is IPointerClickHandler h && mb.isActiveAndEnabled) { h.OnPointerClick(eventData); handled = true; }
                }
                if (handled) return true;
            }
            return false;
        }
    }
}
