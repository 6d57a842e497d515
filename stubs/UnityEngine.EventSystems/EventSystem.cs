// Stand-in for Unity's EventSystem, UIBehaviour, the event data and the raycast result: what the UI components and the pointer calls share.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private GameObject _selected;

        /// <summary>
        /// The most recently enabled or assigned system is current here, and assigning one not in
        /// the list adds it. Unity keeps the first enabled system current and, on assignment, only
        /// moves an already-enabled system to the front.
        /// </summary>
        public static EventSystem current { get => systems.Count > 0 ? systems[systems.Count - 1] : null; set { if (value != null) { systems.Remove(value); systems.Add(value); } } }
        public int pixelDragThreshold { get; set; } = 10;
        public GameObject currentSelectedGameObject => _selected;
        public bool alreadySelecting { get; private set; }

        protected override void OnEnable() { systems.Remove(this); systems.Add(this); }
        protected override void OnDisable() => systems.Remove(this);

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject selected, BaseEventData data)
        {
            // A call made from a select or deselect handler returns silently here, while Unity
            // logs an error before returning.
            if (alreadySelecting || selected == _selected) return;
            alreadySelecting = true;
            ExecuteEvents.Execute(_selected, data, ExecuteEvents.deselectHandler);
            _selected = selected;
            ExecuteEvents.Execute(_selected, data, ExecuteEvents.selectHandler);
            alreadySelecting = false;
        }

        static EventSystem() => Engine.ResetAll += () => systems.Clear();
    }

    public abstract class AbstractEventData
    {
        protected bool m_Used;
        public virtual void Reset() => m_Used = false;
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) => this.eventSystem = eventSystem;
        public EventSystem eventSystem { get; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; private set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerClick { get; set; }
        private GameObject _press;
        public GameObject pointerPress { get => _press; set { if (_press != value) { lastPress = _press; _press = value; } } }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public bool useDragThreshold { get; set; } = true;
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public Camera pressEventCamera => pointerPressRaycast.module?.eventCamera;
        public override string ToString() => $"pointer {pointerId} at {position} delta {delta} press {pointerPress} drag {pointerDrag}";
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
        public override string ToString() => $"{gameObject} (distance {distance}, depth {depth})";
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
        public abstract Camera eventCamera { get; }
        public virtual int sortOrderPriority => int.MinValue;
    }
}
