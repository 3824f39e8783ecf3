// Stand-in for UnityEngine.EventSystems' EventTrigger: a UI object's pointer entries, wired by a
// scene builder as the inspector wires them; the host presses and lets go.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (var e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(data);
        }
        public virtual void OnPointerDown(PointerEventData data) => Execute(EventTriggerType.PointerDown, data);
        public virtual void OnPointerUp(PointerEventData data) => Execute(EventTriggerType.PointerUp, data);
        public virtual void OnPointerClick(PointerEventData data) => Execute(EventTriggerType.PointerClick, data);
    }
}
