// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): images,
// buttons and their events, and the EventSystem through which the host's taps reach the buttons.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
			{
				listener();
			}
		}

		/// <summary>
		/// A clone's own event; listeners on objects inside the cloned hierarchy call their clones.
		/// </summary>
		internal UnityEvent Clone(Dictionary<object, object> map)
		{
			UnityEvent clone = new UnityEvent();
			foreach (UnityAction listener in listeners)
			{
				clone.listeners.Add(listener.Target != null && map.TryGetValue(listener.Target, out object target) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, listener.Method) : listener);
			}
			return clone;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);

		// Nothing is drawn, so an image has no size to set.
		public void SetNativeSize()
		{
		}
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		void Awake()
		{
			current = this;
		}

		/// <summary>
		/// A tap reaches a shown button only while input is on.
		/// </summary>
		public void Click(Button button)
		{
			if (enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
		}
	}
}
