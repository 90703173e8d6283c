using UnityEngine;

namespace Water
{
	/// <summary>
	/// The Game scene's controller; the menus tell it which challenge and level to play before they
	/// load it.
	/// </summary>
	public class GameController : MonoBehaviour
	{
		public static string levelClass;
		public static int level;

		public static void SetGameInfo(string levelClass, int level)
		{
			GameController.levelClass = levelClass;
			GameController.level = level;
		}
	}
}
