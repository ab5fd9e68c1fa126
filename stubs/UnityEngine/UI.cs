// Stand-in for the Unity engine (not Unity's code): Canvas, UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// Root canvases are sized and placed from the screen by LayoutAll, with the scale taken from
	/// an enabled CanvasScaler. The UI classes hold their settings and clamp values, but nothing is
	/// drawn or hit-tested.
	/// </summary>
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

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material defaultMaterial => defaultGraphicMaterial;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public Text() { color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 1); }
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	// Clamped to 0..1, as a slider with its default range.
	public class Slider : Selectable
	{
		float m_Value;
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : UIBehaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}

	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		/// <summary>
		/// ScaleMode lacks Unity's ConstantPhysicalSize, so physical-size scaling cannot be chosen
		/// in this stub.
		/// </summary>
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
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
		protected Delegate[] Calls => m_calls.ToArray();
		public void RemoveAllListeners() { m_calls.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (UnityAction a in Calls) a(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	// The pointer is never over UI: typed clicks go straight to the named object.
	public class EventSystem : UIBehaviour
	{
		static EventSystem s_current;
		/// <summary>
		/// Reading current when none is alive makes a new EventSystem, unlike Unity, which gives
		/// null when the scene has none.
		/// </summary>
		public static EventSystem current
		{
			get { if (!Alive(s_current)) s_current = new EventSystem(); return s_current; }
			set { s_current = value; }
		}

		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}
