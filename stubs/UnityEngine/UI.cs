// Stand-in for the Unity engine: UI components, UnityEvent and UIBehaviour (data only, no drawing or input).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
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
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
        public bool IsDestroyed() => this == null;
    }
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

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public override void SetNativeSize()
        {
            // The whole texture's pixel size is used, while Unity's Image takes the sprite's rect
            // divided by its pixels per unit.
            if (sprite != null && sprite.texture != null)
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }

    public class RawImage : Graphic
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
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }
}
