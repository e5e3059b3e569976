// Stand-in for the engine's UI system (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// images, texts, buttons, sliders and scroll views as data with their events; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		static readonly EventSystem system = new EventSystem();

		public static EventSystem current { get { return system; } }

		/// <summary>
		/// True only while a UI click is being delivered.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) { return Engine.inUIClick; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : Behaviour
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
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		/// <summary>
		/// A change of value raises onValueChanged, as on the device.
		/// </summary>
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	/// <summary>
	/// Raises onValueChanged in LateUpdate whenever its content moved since the last frame.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : MonoBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		public RectTransform content;
		public Vector2 velocity = Vector2.zero;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		[System.NonSerialized]
		Vector2 lastPosition;

		void LateUpdate()
		{
			if (content == null) return;
			Vector2 p = content.anchoredPosition;
			if (p != lastPosition)
			{
				lastPosition = p;
				onValueChanged.Invoke(p);
			}
		}
	}
}
