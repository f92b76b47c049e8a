// Stand-in for Unity's UI (UnityEngine.UI) and event types: widgets hold their values, and
// onClick / onValueChanged hold the scene's entries as Unity's persistent listeners do.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Entries of (target component, method name[, argument]), called in order.</summary>
    public class UnityEvent
    {
        /// <summary>
        /// In this stub, entries are only added through AddPersistentListener; Unity's UnityEvent
        /// also takes runtime listeners through AddListener, and this stub has none.
        /// </summary>
        public readonly List<(Object target, string method, object argument)> entries = new List<(Object, string, object)>();

        public void AddPersistentListener(Object target, string method, object argument = null) => entries.Add((target, method, argument));

        public void Invoke()
        {
            foreach (var (target, method, argument) in entries.ToList())
            {
                var m = target.GetType().GetMethod(method);
                Engine.Run(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument }));
            }
        }

        internal UnityEvent Copy(Dictionary<Object, Object> copies)
        {
            var copy = new UnityEvent();
            foreach (var (target, method, argument) in entries) copy.entries.Add((copies.GetValueOrDefault(target, target), method, argument));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite overrideSprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        public int value;
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Assigning value here neither clamps it to a range nor fires onValueChanged, unlike
        /// Unity's Slider, whose value setter does both.
        /// </summary>
        public float value;
        public UnityEvent onValueChanged = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
