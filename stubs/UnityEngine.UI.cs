// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and TextMeshPro (TMPro):
// buttons keep their listeners and interactable state, images and texts keep what is written to
// them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public void SetAlpha(float a) => alpha = a;
        public float GetAlpha() => alpha;
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer =>
            GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        // The fade is not drawn: the target alpha holds at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Here fillAmount is a plain field that keeps any value; Unity's Image clamps it to
        /// between 0 and 1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float valueField;
        /// <summary>
        /// Changing minValue or maxValue here leaves value as it is; Unity's Slider clamps value
        /// again to the new range.
        /// </summary>
        public float minValue;
        public float maxValue = 1;

        public float value
        {
            get => valueField;
            set => valueField = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool horizontal = true;
        public bool vertical = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = string.Empty;
    }
}
