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
		public float planeDistance = 100, scaleFactor = 1, referencePixelsPerUnit = 100;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		public bool overrideSorting, pixelPerfect;

		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>(true) == null;
		public Canvas rootCanvas { get { Canvas[] all = GetComponentsInParent<Canvas>(true); return all.Length > 0 ? all[all.Length - 1] : this; } }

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
				float worldHeight = cam.orthographic ? 2 * cam.orthographicSize : 2 * planeDistance * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2);
				rt.localScale = Vector3.one * (worldHeight * scaleFactor / Screen.height);
				rt.rotation = cam.transform.rotation;
				rt.position = cam.transform.position + cam.transform.forward * planeDistance;
			}
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}

	public class CanvasRenderer : Component
	{
		float m_alpha = 1;
		Color m_color = Color.white;
		public bool cull { get; set; }
		public void SetAlpha(float alpha) { m_alpha = alpha; }
		public float GetAlpha() => m_alpha;
		public void SetColor(Color color) { m_color = color; }
		public Color GetColor() => m_color;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_defaultMaterial;
		public static Material defaultGraphicMaterial => s_defaultMaterial ?? (s_defaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" });

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material defaultMaterial => defaultGraphicMaterial;
		public virtual Material materialForRendering => material;
		public virtual Texture mainTexture => null;
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>(true);
		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

		public virtual void SetNativeSize() { }
		public virtual void SetAllDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		public virtual void SetLayoutDirty() { }
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer?.SetAlpha(alpha); }
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { canvasRenderer?.SetColor(targetColor); }
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
		public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1;
		public Sprite overrideSprite;
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public int fillOrigin;
		public bool fillClockwise = true, fillCenter = true, preserveAspect;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public override Texture mainTexture => m_Sprite != null ? m_Sprite.texture : null;
		public override void SetNativeSize() { if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
		public override Texture mainTexture => texture;
	}

	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public Font font;
		public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public float lineSpacing = 1;
		public bool supportRichText = true, resizeTextForBestFit, alignByGeometry;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;

		public Text() { color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 1); }
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public float preferredWidth => m_Text.Length * fontSize * 0.5f;
		public float preferredHeight => fontSize * lineSpacing * (m_Text.Count(ch => ch == '\n') + 1);
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock => new ColorBlock {
			normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1), pressedColor = new Color(0.78f, 0.78f, 0.78f, 1),
			selectedColor = new Color(0.96f, 0.96f, 0.96f, 1), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f
		};
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite;
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		public Transition transition = Transition.ColorTint;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public SpriteState spriteState;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

		// Not interactable itself, or under a CanvasGroup that is not.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) {
					if (g.enabled && !g.interactable)
						return false;
					if (g.enabled && g.ignoreParentGroups)
						return true;
				}
			return true;
		}

		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		void Press()
		{
			if (IsActive() && IsInteractable())
				m_OnClick.Invoke();
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }
		void Set(bool value, bool send)
		{
			if (m_IsOn == value)
				return;
			m_IsOn = value;
			if (graphic != null)
				graphic.enabled = value;
			if (send)
				onValueChanged.Invoke(value);
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
	}

	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;
		public float minValue = 0, maxValue = 1;
		public bool wholeNumbers;
		public RectTransform fillRect, handleRect;
		public Direction direction;
		public SliderEvent onValueChanged = new SliderEvent();

		public virtual float value { get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
		public float normalizedValue
		{
			get { return Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value); }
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
		public enum MovementType { Unrestricted, Elastic, Clamped }
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1;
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
		public float scaleFactor = 1, referencePixelsPerUnit = 100;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode;
		[Range(0, 1)] public float matchWidthOrHeight;

		internal float ComputeScaleFactor()
		{
			if (uiScaleMode == ScaleMode.ConstantPixelSize)
				return scaleFactor;
			if (uiScaleMode == ScaleMode.ConstantPhysicalSize)
				return Screen.dpi / 96f;
			float w = Screen.width / referenceResolution.x, h = Screen.height / referenceResolution.y;
			switch (screenMatchMode) {
			case ScreenMatchMode.Expand: return Math.Min(w, h);
			case ScreenMatchMode.Shrink: return Math.Max(w, h);
			default: return Mathf.Pow(2, Mathf.Lerp(Mathf.Log(w) / Mathf.Log(2), Mathf.Log(h) / Mathf.Log(2), matchWidthOrHeight));
			}
		}
	}

	public class GraphicRaycaster : UIBehaviour
	{
		public bool ignoreReversedGraphics = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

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

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in Calls) a(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
		public bool IsDestroyed() => this == null;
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

		public GameObject firstSelectedGameObject;
		public bool sendNavigationEvents = true;
		public int pixelDragThreshold = 10;
		public GameObject currentSelectedGameObject { get; private set; }
		public bool alreadySelecting => false;

		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int pointerId) => false;
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
		void OnEnable() { s_current = this; }
	}

	public class StandaloneInputModule : UIBehaviour { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
		public bool used { get; private set; }
		public void Use() { used = true; }
		public GameObject selectedObject { get { return EventSystem.current.currentSelectedGameObject; } set { EventSystem.current.SetSelectedGameObject(value); } }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public int pointerId { get; set; } = -1;
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 scrollDelta { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; }
		public float clickTime { get; set; }
		public bool eligibleForClick { get; set; }
		public bool dragging { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public Camera pressEventCamera => null;
		public Camera enterEventCamera => null;
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, e) => h.OnPointerDown((PointerEventData)e);
		public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, e) => h.OnPointerUp((PointerEventData)e);
		public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, e) => h.OnPointerClick((PointerEventData)e);
		public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, e) => h.OnPointerEnter((PointerEventData)e);
		public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, e) => h.OnPointerExit((PointerEventData)e);
		public static EventFunction<IBeginDragHandler> beginDragHandler => (h, e) => h.OnBeginDrag((PointerEventData)e);
		public static EventFunction<IDragHandler> dragHandler => (h, e) => h.OnDrag((PointerEventData)e);
		public static EventFunction<IEndDragHandler> endDragHandler => (h, e) => h.OnEndDrag((PointerEventData)e);
		public static EventFunction<ISubmitHandler> submitHandler => (h, e) => h.OnSubmit(e);

		static List<T> Handlers<T>(GameObject go) => go == null || !go.activeInHierarchy ? new List<T>()
			: go.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();

		// Exceptions in handlers are logged, as Unity does.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			foreach (T h in handlers) {
				try {
					functor(h, eventData);
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(root);
			if (handler != null)
				Execute(handler, eventData, callbackFunction);
			return handler;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject))
					return t.gameObject;
			return null;
		}

		// A press and release on the object, as the input module sends them; false when nothing there can take it.
		internal static bool Click(GameObject target)
		{
			GameObject press = GetEventHandler<IPointerDownHandler>(target) ?? GetEventHandler<IPointerClickHandler>(target);
			if (press == null)
				return false;
			bool usable = press.GetComponents<Component>().Any(c => (c is IPointerDownHandler || c is IPointerClickHandler)
				&& (!(c is Behaviour b) || b.isActiveAndEnabled) && (!(c is Selectable s) || s.IsInteractable()));
			if (!usable)
				return false;
			PointerEventData data = new PointerEventData(EventSystem.current) {
				position = Input.mousePosition, pressPosition = Input.mousePosition, button = PointerEventData.InputButton.Left,
				clickCount = 1, clickTime = Time.unscaledTime, eligibleForClick = true, rawPointerPress = target, pointerEnter = target
			};
			press = ExecuteHierarchy(target, data, pointerDownHandler) ?? GetEventHandler<IPointerClickHandler>(target);
			data.pointerPress = press;
			Execute(press, data, pointerUpHandler);
			if (press != null && press == GetEventHandler<IPointerClickHandler>(target))
				Execute(press, data, pointerClickHandler);
			return true;
		}
	}
}
