/*
 * Drives the challenges menu: on start it shows each challenge's progress from AppController, and
 * its play buttons set up a level and swap this scene for the game. Every play method runs
 * InitLevel before LoadGame, so GameController has its level class and number before the Game
 * scene loads. Home returns to the main menu behind a fade, with input blocked until the fade
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using Five;
using TMPro;
using Hcg;
using UnityEngine.SceneManagement;

namespace Water
{
	public class ChallengesController : MonoBehaviour
	{
		public TextMeshProUGUI dontDropText;
		public Image dontDropCompleted;
		public TextMeshProUGUI flipText;
		public TextMeshProUGUI turnOnText;

		private void Start()
		{
			PanelFade.Hide();
			// Shows one less than the current level over the level count, so a player on level 5
			// of 20 sees 4/20.
			dontDropText.text = string.Format("{0}/{1}", Singleton<AppController>.Instance.GetLevelCurrent("dont_drop") - 1, Singleton<AppController>.Instance.GetLevelCount("dont_drop"));
			dontDropCompleted.gameObject.SetActive(Singleton<AppController>.Instance.IsChallengeCompleted("dont_drop"));
			// The flip challenge shows the stars of its level 1 rather than a level fraction.
			flipText.text = Singleton<AppController>.Instance.GetLevelStars("flip", 1).ToString();
			turnOnText.text = string.Format("{0}/{1}", Singleton<AppController>.Instance.GetLevelCurrent("turn_on") - 1, Singleton<AppController>.Instance.GetLevelCount("turn_on"));
		}

		public void PlayDontDropMe()
		{
			InitLevel("dont_drop");
			LoadGame();
		}

		public void PlayFlippyGlass()
		{
			InitLevel("flip");
			LoadGame();
		}

		public void PlayTurnMeOn()
		{
			InitLevel("turn_on");
			LoadGame();
		}

		void InitLevel(string levelClass)
		{
			// When the current level is past the last one, as after finishing every level, the
			// challenge goes back to level 1. The current level is read again afterwards, so
			// GameController gets the level as it stands after ChooseLevel.
			if (Singleton<AppController>.Instance.GetLevelCurrent(levelClass) > Singleton<AppController>.Instance.GetLevelCount(levelClass))
			{
				Singleton<AppController>.Instance.ChooseLevel(levelClass, 1);
			}

			GameController.SetGameInfo(levelClass, Singleton<AppController>.Instance.GetLevelCurrent(levelClass));
		}

		public void LoadGame()
		{
			PanelFade.Show(delegate
			{
				// Challenges is unloaded before Game is loaded additively, so the two scenes are
				// not both open for long.
				SceneManager.UnloadSceneAsync("Challenges");
				SceneManager.LoadScene("Game", LoadSceneMode.Additive);
			});
		}

		public void Home()
		{
			// Input stays off until the fade callback runs, so a second tap cannot start another
			// transition.
			Singleton<HcgController>.Instance.DisableInput();
			PanelFade.Show(delegate
			{
				Singleton<HcgController>.Instance.EnableInput();
				SceneManager.UnloadSceneAsync("Challenges");
				SceneSingleton<MainController>.Instance.Start();
			});
		}
	}
}
