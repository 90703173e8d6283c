using UnityEngine;

namespace Five
{
	/// <summary>
	/// A base whose Instance is the one in the loaded scene; it goes with its scene.
	/// </summary>
	public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T Instance
		{
			get { return FindObjectOfType<T>(); }
		}
	}
}
