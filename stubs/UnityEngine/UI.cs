// Stand-in for the Unity engine: UI components, UnityEvent and the event-system interfaces (data only, no drawing or input).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() { calls.Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }

        public void Invoke()
        {
            foreach (Delegate d in calls.ToArray())
                ((UnityAction)d)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in calls.ToArray())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
        public bool IsDestroyed() => this == null;
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;

        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public override void SetNativeSize()
        {
            if (sprite != null && sprite.texture != null)
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;

        public override void SetNativeSize()
        {
            if (texture != null)
                rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click reaches the listeners only on an active, enabled and interactable button.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
                onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
