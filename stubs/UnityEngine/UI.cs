// Stand-in for the Unity engine (not Unity's code): Canvas, UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	// A root canvas fills the screen: size, scale and place follow the screen, its camera and its scaler, as in Unity.
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public float planeDistance = 100, scaleFactor = 1;

		internal static void LayoutAll()
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.transform.parent == null && go.activeInHierarchy)
					foreach (Canvas c in go.GetComponents<Canvas>())
						if (c.enabled)
							c.Layout();
		}

		void Layout()
		{
			CanvasScaler scaler = GetComponent<CanvasScaler>();
			if (scaler != null && scaler.enabled)
				scaleFactor = scaler.ComputeScaleFactor();
			if (renderMode == RenderMode.WorldSpace || !(transform is RectTransform rt))
				return;
			rt.anchorMin = rt.anchorMax = Vector2.zero;
			rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = new Vector2(Screen.width / scaleFactor, Screen.height / scaleFactor);
			Camera cam = renderMode == RenderMode.ScreenSpaceCamera ? worldCamera : null;
			if (cam == null) {
				rt.localScale = Vector3.one * scaleFactor;
				rt.rotation = Quaternion.identity;
				rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			} else {
				float worldHeight = cam.orthographic ? 2 * cam.orthographicSize : 2 * planeDistance * (float)Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2);
				rt.localScale = Vector3.one * (worldHeight * scaleFactor / Screen.height);
				rt.rotation = cam.transform.rotation;
				rt.position = cam.transform.position + cam.transform.forward * planeDistance;
			}
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_defaultMaterial;
		public static Material defaultGraphicMaterial => s_defaultMaterial ?? (s_defaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" });

		[SerializeField] protected internal Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material defaultMaterial => defaultGraphicMaterial;
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>(true);

		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1;
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public override void SetNativeSize() { if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public float lineSpacing = 1;

		public Text() { color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 1); }
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

		public virtual bool IsInteractable() => m_Interactable;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;
		public float minValue = 0, maxValue = 1;
		public bool wholeNumbers;
		public SliderEvent onValueChanged = new SliderEvent();

		public virtual float value { get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
		public float normalizedValue
		{
			get { return Mathf.InverseLerp(minValue, maxValue, value); }
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}
		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }
		void Set(float input, bool send)
		{
			float v = Mathf.Clamp(input, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
			if (wholeNumbers)
				v = Mathf.Round(v);
			if (m_Value == v)
				return;
			m_Value = v;
			if (send)
				onValueChanged.Invoke(v);
		}
	}

	// Normalized positions place the content against the view, as Unity computes them.
	public class ScrollRect : UIBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true;
		public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }
		public Vector2 normalizedPosition
		{
			get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
			set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
		}
		public void StopMovement() { velocity = Vector2.zero; }

		RectTransform View => viewport != null ? viewport : transform as RectTransform;

		// The content's lower edge and the hidden length on an axis, in the view's space.
		bool Measure(int axis, out float contentMin, out float hidden, out float viewMin)
		{
			contentMin = hidden = viewMin = 0;
			RectTransform view = View;
			if (content == null || view == null)
				return false;
			Rect c = content.rect, v = view.rect;
			Vector3 lo = view.InverseTransformPoint(content.TransformPoint(new Vector3(c.xMin, c.yMin)));
			Vector3 hi = view.InverseTransformPoint(content.TransformPoint(new Vector3(c.xMax, c.yMax)));
			contentMin = Math.Min(lo[axis], hi[axis]);
			hidden = Math.Abs(hi[axis] - lo[axis]) - v.size[axis];
			viewMin = v.min[axis];
			return true;
		}

		float GetNormalized(int axis)
		{
			if (!Measure(axis, out float contentMin, out float hidden, out float viewMin))
				return 0;
			if (hidden <= 0)
				return viewMin > contentMin + 0.001f ? 1 : 0;
			return (viewMin - contentMin) / hidden;
		}

		void SetNormalized(float value, int axis)
		{
			if (!Measure(axis, out float contentMin, out float hidden, out float viewMin))
				return;
			float delta = viewMin - value * Math.Max(hidden, 0) - contentMin;
			if (Math.Abs(delta) < 0.01f)
				return;
			Vector3 shift = Vector3.zero;
			shift[axis] = delta;
			content.position += View.TransformVector(shift);
			onValueChanged.Invoke(normalizedPosition);
		}
	}

	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

		public ScaleMode uiScaleMode;
		public float scaleFactor = 1;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode;
		public float matchWidthOrHeight;

		internal float ComputeScaleFactor()
		{
			if (uiScaleMode != ScaleMode.ScaleWithScreenSize)
				return scaleFactor;
			float w = Screen.width / referenceResolution.x, h = Screen.height / referenceResolution.y;
			switch (screenMatchMode) {
			case ScreenMatchMode.Expand: return Math.Min(w, h);
			case ScreenMatchMode.Shrink: return Math.Max(w, h);
			default: return (float)Math.Pow(2, Mathf.Lerp((float)Math.Log2(w), (float)Math.Log2(h), matchWidthOrHeight));
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners added at run time; Invoke calls them in order.
	[Serializable]
	public abstract class UnityEventBase
	{
		readonly List<Delegate> m_calls = new List<Delegate>();
		protected void Add(Delegate call) { if (call != null) m_calls.Add(call); }
		protected void Remove(Delegate call) { m_calls.Remove(call); }
		protected Delegate[] Calls => m_calls.ToArray();
		public void RemoveAllListeners() { m_calls.Clear(); }
		public int GetPersistentEventCount() => 0;
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (UnityAction a in Calls) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	// The pointer is never over UI: typed clicks go straight to the named object.
	public class EventSystem : UIBehaviour
	{
		static EventSystem s_current;
		public static EventSystem current
		{
			get { if (!Alive(s_current)) s_current = new EventSystem(); return s_current; }
			set { s_current = value; }
		}

		public GameObject currentSelectedGameObject { get; private set; }

		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int pointerId) => false;
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		void OnEnable() { s_current = this; }
	}
}
