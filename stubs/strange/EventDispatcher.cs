// Stand-in for StrangeIoC's event dispatcher (StrangeIoC is not served by NuGet), written from the game's calls to it.
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent payload);

    public delegate void EmptyCallback();

    public interface IEvent
    {
        object type { get; set; }
        object target { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher
    {
        void AddListener(object evt, EventCallback callback);
        void AddListener(object evt, EmptyCallback callback);
        void RemoveListener(object evt, EventCallback callback);
        void RemoveListener(object evt, EmptyCallback callback);
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class EventDispatcher : IEventDispatcher
    {
        private class Event : IEvent
        {
            public object type { get; set; }
            public object target { get; set; }
            public object data { get; set; }
        }

        private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

        public void AddListener(object evt, EventCallback callback) => Add(evt, callback);
        public void AddListener(object evt, EmptyCallback callback) => Add(evt, callback);
        public void RemoveListener(object evt, EventCallback callback) => Remove(evt, callback);
        public void RemoveListener(object evt, EmptyCallback callback) => Remove(evt, callback);
        public void Dispatch(object eventType) => Dispatch(eventType, null);

        public void Dispatch(object eventType, object data)
        {
            if (!listeners.ContainsKey(eventType)) return;
            IEvent payload = new Event { type = eventType, target = this, data = data };
            foreach (Delegate callback in listeners[eventType].ToArray())
            {
                if (callback is EventCallback eventCallback) eventCallback(payload);
                else ((EmptyCallback)callback)();
            }
        }

        private void Add(object evt, Delegate callback)
        {
            if (!listeners.ContainsKey(evt)) listeners[evt] = new List<Delegate>();
            listeners[evt].Add(callback);
        }

        private void Remove(object evt, Delegate callback) => listeners.GetValueOrDefault(evt)?.Remove(callback);
    }
}
