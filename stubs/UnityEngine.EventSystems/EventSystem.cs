// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (current while enabled), BaseEventData, PointerEventData and the handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Enabled = new List<EventSystem>();
        public static EventSystem current { get { s_Enabled.RemoveAll(e => e == null); return s_Enabled.Count > 0 ? s_Enabled[0] : null; } }
        public int pixelDragThreshold { get; set; } = 10;

        protected virtual void OnEnable() { s_Enabled.Add(this); }
        protected virtual void OnDisable() { s_Enabled.Remove(this); }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system is dropped; the real BaseEventData keeps it for its current input
        /// module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
