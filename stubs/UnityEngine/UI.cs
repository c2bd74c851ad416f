// A plain stand-in for Unity's UI and event system: values only, nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    // The UI objects under a pointer are the active ones that the player made cover the screen.
    public class EventSystem : Behaviour
    {
        public static EventSystem current => EngineStandIn.Objects().Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<EventSystem>()).FirstOrDefault(e => e != null);

        public bool IsPointerOverGameObject() => hits(Input.mousePosition).Any();

        /// <summary>
        /// Appends to the list without clearing it, unlike Unity, which clears it first.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) =>
            raycastResults.AddRange(hits(eventData.position).Select(go => new RaycastResult { gameObject = go }));

        static IEnumerable<GameObject> hits(Vector2 p) =>
            p.x >= 0 && p.y >= 0 && p.x < EngineStandIn.ScreenWidth && p.y < EngineStandIn.ScreenHeight
                ? EngineStandIn.covers.Where(go => go.activeInHierarchy) : Enumerable.Empty<GameObject>();
    }
}
