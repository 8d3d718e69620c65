// Stand-in for UnityEngine.UI: data-only widgets that keep what the code sets and raise their events; no layout, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public bool supportRichText { get; set; } = true;
        public VerticalWrapMode verticalOverflow { get; set; }

        // no font metrics here: a half-em per narrow character, a full em per wide (CJK) one, one line per line break
        string Plain => supportRichText ? Regex.Replace(m_text, "<[^>]*>", "") : m_text;
        public virtual float preferredWidth => Plain.Split('\n').Max(l => l.Sum(c => c >= 0x1100 ? 1f : 0.5f)) * fontSize;
        public virtual float preferredHeight => m_text.Length == 0 ? 0 : Plain.Split('\n').Length * fontSize;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        float m_fill = 1f;
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => m_fill; set => m_fill = Mathf.Clamp01(value); }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public bool preserveAspect { get; set; }
        public virtual float preferredWidth => sprite == null ? 0 : sprite.rect.width;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        Image m_image;
        // the widget's own image, as the editor sets it when the widget is made
        public Image image { get => m_image ?? (m_image = GetComponent<Image>()); set => m_image = value; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here, since eventData is ignored, unlike Unity, where only
            // the left button does.
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool m_isOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group { get; set; }
        // in a group a toggle turned on turns the others off, and the last one on stays on
        public bool isOn
        {
            get => m_isOn;
            set
            {
                if (m_isOn == value) return;
                m_isOn = value;
                if (group != null && IsActive() && (m_isOn || !group.AnyTogglesOn()))
                {
                    m_isOn = true;
                    group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_isOn);
            }
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        IEnumerable<Toggle> Toggles => Object.FindObjectsOfType<Toggle>().Where(t => t.group == this);
        public bool AnyTogglesOn() => Toggles.Any(t => t.isOn);
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in Toggles.Where(t => t != toggle).ToList()) other.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public virtual float value
        {
            get => m_value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_value == v) return;
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float m_value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value
        {
            get => m_value;
            set { float v = Mathf.Clamp01(value); if (m_value == v) return; m_value = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        string m_text = "";
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnChangeEvent onValueChange { get => onValueChanged; set => onValueChanged = value; }
        public LineType lineType { get; set; }
        public Text textComponent { get; set; }

        public string text
        {
            get => m_text;
            set
            {
                string v = value ?? "";
                if (lineType == LineType.SingleLine) v = v.Replace("\n", "").Replace("\r", "");
                if (m_text == v) return;
                m_text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] RectTransform m_Content;
        [SerializeField] Scrollbar m_VerticalScrollbar;
        Vector2 m_position = new Vector2(0, 1);

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set => m_VerticalScrollbar = value; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get => m_position;
            set
            {
                if (m_position == value) return;
                m_position = value;
                if (m_VerticalScrollbar != null) m_VerticalScrollbar.value = value.y;
                onValueChanged.Invoke(value);
            }
        }
        public float horizontalNormalizedPosition { get => m_position.x; set => normalizedPosition = new Vector2(value, m_position.y); }
        public float verticalNormalizedPosition { get => m_position.y; set => normalizedPosition = new Vector2(m_position.x, value); }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup { }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        public int currentVertCount => vertices.Count;
        public void AddVert(UIVertex v) => vertices.Add(v);
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
        public void Dispose() => vertices.Clear();
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
        // a copy of each vertex, moved by effectDistance and tinted with effectColor
        public override void ModifyMesh(VertexHelper vh)
        {
            UIVertex v = default;
            for (int i = 0, n = vh.currentVertCount; i < n; i++)
            {
                vh.PopulateUIVertex(ref v, i);
                v.position += (Vector3)effectDistance;
                v.color = effectColor;
                vh.AddVert(v);
            }
        }
    }

    /// <summary>
    /// This adds one offset copy, as Shadow does, unlike Unity's Outline, which adds four, one per
    /// diagonal.
    /// </summary>
    public class Outline : Shadow { }
}
