// Stand-in for Unity's UI: graphics keep colour, sprite and text; buttons and toggles keep their
// listeners and state; the raycaster's enabled flag says whether clicks get through. Written for
// this project; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public GameObject pointerPress;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        [SerializeField] private Material _material;

        /// <summary>
        /// Without a material of its own a graphic gets a default one.
        /// </summary>
        public Material material
        {
            get
            {
                // Each graphic stores a new material of its own on first read here, unlike Unity,
                // which returns the shared default material without storing it.
                if (_material == null) _material = new Material(Shader.Find("UI/Default"));
                return _material;
            }
            set { _material = value; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            RectTransform rt = transform as RectTransform;
            if (rt != null && sprite != null) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public FontStyle fontStyle;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        [System.NonSerialized] private ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return _onClick; } }
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// In this stub a plain field: setting it fires no value-changed event, unlike Unity's
        /// Toggle.
        /// </summary>
        public bool isOn;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }

    public class GraphicRaycaster : MonoBehaviour { }
}
