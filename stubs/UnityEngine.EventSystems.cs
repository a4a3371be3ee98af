// Stand-in for the Unity engine's event triggers (namespace UnityEngine.EventSystems): entries
// whose listeners run when the pointer enters the object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public class EventTrigger : Component
    {
        public class TriggerEvent
        {
            readonly List<Action<BaseEventData>> listeners = new List<Action<BaseEventData>>();

            public void AddListener(Action<BaseEventData> call) => listeners.Add(call);

            internal void Invoke(BaseEventData eventData) => listeners.ForEach(l => l(eventData));
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerEnter(PointerEventData eventData)
        {
            foreach (var entry in triggers.Where(e => e.eventID == EventTriggerType.PointerEnter).ToList())
                entry.callback.Invoke(eventData);
        }
    }
}
