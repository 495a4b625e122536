// Stand-in for Unity's UI controls and events: only what the game's scripts call.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's are MonoBehaviours; these are plain Components and get no Awake or Start.
    /// </summary>
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
