using UnityEngine;

namespace Five
{
	/// <summary>
	/// A persistent base: Instance finds the one there is or makes it on an object of its own, kept
	/// across scene loads.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
	{
		public static T Instance
		{
			get
			{
				T instance = FindObjectOfType<T>();
				if (instance == null)
				{
					GameObject holder = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(holder);
					instance = holder.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
