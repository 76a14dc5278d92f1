// Plain stand-in for Unity's UnityEngine.EventSystems: the pointer handler interfaces, the event
// data, UIBehaviour and an EventSystem that knows the selected object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    // Base of the UI components; the messages are virtual so controls can add to them.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    // The first enabled EventSystem is the current one. Nothing is selected until a control
    // selects itself.
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        GameObject selected;

        static EventSystem()
        {
            EngineHost.Resetting += () => systems.Clear();
        }

        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            this.selected = selected;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            systems.Add(this);
        }

        void OnDisable()
        {
            systems.Remove(this);
        }
    }
}
