// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle, coroutines and
// the frame loop that the host runs, with the small types the game's scripts call. No rendering,
// physics or audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Clones the hierarchy; references and listeners that point inside it are pointed at the clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> copies = new List<Component>();
			GameObject clone = original.Clone(parent, map, copies);
			clone.name += "(Clone)";
			foreach (Component copy in copies)
			{
				copy.Remap(map);
				copy.Call("Awake");
			}
			return clone;
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.scene = SceneManager.dontDestroyOnLoad;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Component.all.OfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		internal string scene = SceneManager.Current;

		public GameObject(string name)
		{
			this.name = name;
			// Every object here gets a RectTransform, unlike Unity, which gives a new GameObject a
			// plain Transform.
			AddComponent<RectTransform>();
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform => (Transform)components[0];
		internal string Scene => transform.parent == null ? scene : transform.parent.gameObject.Scene;

		public void SetActive(bool value)
		{
			// Only the flag changes, with no OnEnable or OnDisable call, unlike Unity.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			Add(component);
			// Awake runs as soon as the component is added, and Instantiate calls it on every
			// copy, even on inactive objects, unlike Unity, which waits until the object is
			// active.
			component.Call("Awake");
			return component;
		}

		void Add(Component component)
		{
			components.Add(component);
			Component.all.Add(component);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal GameObject Clone(Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject clone = new GameObject(name) { activeSelf = activeSelf };
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.localScale = transform.localScale;
			clone.transform.SetParent(parent);
			foreach (Component component in components.Skip(1))
			{
				Component copy = component.Copy();
				map[component] = copy;
				copies.Add(copy);
				clone.Add(copy);
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Clone(clone.transform, map, copies);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		internal static readonly List<Component> all = new List<Component>();
		internal bool started, destroyed;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Calls a lifecycle method of any visibility, as the engine does, if the script has one.
		/// </summary>
		internal object Call(string method)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null) return info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			return null;
		}

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			copy.started = false;
			return copy;
		}

		internal void Remap(Dictionary<object, object> map)
		{
			for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(this);
					if (value is UnityEvent unityEvent) field.SetValue(this, unityEvent.Clone(map));
					else if (value != null && map.TryGetValue(value, out object mapped)) field.SetValue(this, mapped);
				}
			}
		}

		internal void Destroy()
		{
			destroyed = true;
			all.Remove(this);
			Call("OnDestroy");
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Time.Run never reads this flag, so a disabled script still gets Start and Update, unlike
		/// Unity, which skips disabled behaviours.
		/// </summary>
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public void SetParent(Transform parent)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("AudioSource plays " + clip.name);
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		/// <summary>
		/// Fixed at one sixtieth of a second, unlike Unity, where each frame's delta varies.
		/// </summary>
		public static float deltaTime => 1f / 60;

		class Coroutine
		{
			public Component owner;
			public IEnumerator body;
			public float resume;

			public bool Next()
			{
				if (!body.MoveNext()) return false;
				resume = body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
				return true;
			}
		}

		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// The host's frame loop: each frame starts new scripts, updates them, resumes coroutines
		/// and steps the tweens.
		/// </summary>
		public static void Run(float seconds)
		{
			for (float end = time + seconds; time < end; )
			{
				time += deltaTime;
				foreach (Component component in Component.all.ToArray())
				{
					if (component.destroyed || !component.gameObject.activeInHierarchy) continue;
					if (!component.started)
					{
						component.started = true;
						Coroutine coroutine = new Coroutine { owner = component, body = component.Call("Start") as IEnumerator };
						if (coroutine.body != null && coroutine.Next()) coroutines.Add(coroutine);
					}
					component.Call("Update");
				}
				foreach (Coroutine coroutine in coroutines.ToArray())
				{
					// A coroutine stops only when its owner is destroyed, unlike Unity, which also
					// stops it when the object is deactivated.
					if (coroutine.owner.destroyed || (time >= coroutine.resume && !coroutine.Next())) coroutines.Remove(coroutine);
				}
				DOTween.Step(deltaTime);
			}
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Sprites are PNG files under Resources/ beside the program; null when there is none.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
		}

		// Nothing is cached: every Load makes its own object.
		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt in the working directory, so a user can set values
	/// before a run.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim()) : new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// Each set writes the file at once, unlike Unity, which saves on quit or on an
			// explicit Save.
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
