// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): a scene is what the builder that
// the host registers under its name makes; a scene with none loads empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Additive
	}

	public static class SceneManager
	{
		public const string dontDestroyOnLoad = "DontDestroyOnLoad";
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static readonly List<string> loaded = new List<string>();
		static string loading;

		// Objects belong to the scene being loaded, else to the first one loaded, as in the engine.
		internal static string Current => loading ?? loaded.FirstOrDefault();

		public static void LoadScene(string name, LoadSceneMode mode)
		{
			loaded.Add(name);
			loading = name;
			if (builders.TryGetValue(name, out Action build)) build();
			loading = null;
		}

		public static void UnloadSceneAsync(string name)
		{
			loaded.Remove(name);
			foreach (Component component in Component.all.Where(c => c.gameObject.Scene == name).ToArray())
			{
				component.Destroy();
			}
		}

		public static GameObject[] GetRootGameObjects(string scene)
		{
			return Component.all.OfType<Transform>().Where(t => t.parent == null && t.gameObject.Scene == scene).Select(t => t.gameObject).ToArray();
		}
	}
}
