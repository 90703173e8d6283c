// The host: it plays the engine's part. It builds each screen as its scene would, loads Main, then
// reads lines: a scene's name loads it additively, a number taps that button. After each line it runs
// two seconds of frames and prints every loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Water;

namespace Example
{
	public static class Program
	{
		/// <summary>
		/// BuildScenes must come first, because a scene name with no registered builder loads as an
		/// empty scene. Input ends at end of stream, and each line is trimmed, with blank ones
		/// skipped.
		/// </summary>
		public static void Main()
		{
			BuildScenes();
			Step("Main");
			for (string line; (line = Console.ReadLine()) != null; )
			{
				if (line.Trim().Length > 0) Step(line.Trim());
			}
		}

		public static void Step(string line)
		{
			// A number taps the button with that 1-based number, the same one Print shows, since
			// no frame runs between a printout and the next tap. For example "2" takes index 1,
			// while 0 or a number past the last button finds null and taps nothing.
			if (int.TryParse(line, out int number))
			{
				Button button = Buttons().ElementAtOrDefault(number - 1);
				// Click goes through EventSystem.current, which drops the tap while input is
				// disabled or the button is not active in its hierarchy.
				if (button != null) EventSystem.current.Click(button);
			}
			else SceneManager.LoadScene(line, LoadSceneMode.Additive);
			// Runs about 120 frames of 1/60 s. That is enough for new scripts to start and for
			// 0.25 s fades to finish before the state is printed.
			Time.Run(2f);
			Print();
		}

		public static void BuildScenes()
		{
			// Each builder runs inside SceneManager.LoadScene while its scene is current, so every
			// object it creates belongs to that scene. AddComponent calls Awake before the fields
			// below are filled, and Start runs on the next frame, once everything is wired.
			SceneManager.builders["Main"] = delegate
			{
				// Its Awake sets EventSystem.current, which Step uses for every tap, so Main must
				// be loaded before any number is entered.
				new GameObject("EventSystem").AddComponent<EventSystem>();
				MainController main = new GameObject("Main").AddComponent<MainController>();
				main.glass = Child<Image>(main, "Glass");
				main.glassFace = Child<Image>(main, "GlassFace");
				main.water = Child<Image>(main, "Water");
				main.pencil = Child<Image>(main, "Pencil");
				main.pencilInk = Child<Image>(main, "PencilInk");
			};
			SceneManager.builders["Challenges"] = delegate
			{
				ChallengesController challenges = new GameObject("Challenges").AddComponent<ChallengesController>();
				challenges.dontDropText = Child<TextMeshProUGUI>(challenges, "DontDropText");
				challenges.dontDropCompleted = Child<Image>(challenges, "DontDropCompleted");
				challenges.flipText = Child<TextMeshProUGUI>(challenges, "FlipText");
				challenges.turnOnText = Child<TextMeshProUGUI>(challenges, "TurnOnText");
				Child<Button>(challenges, "PlayDontDropMe").onClick.AddListener(challenges.PlayDontDropMe);
				Child<Button>(challenges, "PlayFlippyGlass").onClick.AddListener(challenges.PlayFlippyGlass);
				Child<Button>(challenges, "PlayTurnMeOn").onClick.AddListener(challenges.PlayTurnMeOn);
				Child<Button>(challenges, "Home").onClick.AddListener(challenges.Home);
			};
			SceneManager.builders["CompleteStars"] = delegate
			{
				CompleteStarsController stars = new GameObject("CompleteStars").AddComponent<CompleteStarsController>();
				stars.canvasGroup = stars.gameObject.AddComponent<CanvasGroup>();
				stars.star1 = (RectTransform)Child(stars, "Star1").transform;
				stars.star2 = (RectTransform)Child(stars, "Star2").transform;
				stars.star3 = (RectTransform)Child(stars, "Star3").transform;
				stars.titleText = Child<TextMeshProUGUI>(stars, "Title");
				stars.titleText.text = "Level complete";
				stars.buttonWatchVideo = Child<Button>(stars, "WatchVideo");
				stars.buttonWatchVideo.onClick.AddListener(stars.WatchVideo);
				stars.buttonSkip = Child<Button>(stars, "Skip");
				stars.buttonSkip.onClick.AddListener(stars.Back);
				stars.SetCallback(watched => Console.WriteLine("CompleteStars callback: " + watched));
			};
			SceneManager.builders["Cosmetic"] = delegate
			{
				CosmeticController cosmetic = new GameObject("Cosmetic").AddComponent<CosmeticController>();
				cosmetic.soundUnlock = new AudioClip { name = "unlock" };
				cosmetic.panelWater = (RectTransform)Child(cosmetic, "PanelWater").transform;
				cosmetic.panelGlass = (RectTransform)Child(cosmetic, "PanelGlass").transform;
				cosmetic.panelPencil = (RectTransform)Child(cosmetic, "PanelPencil").transform;

				// The templates stay inactive, so Shown leaves them out of the printout and the
				// button list, and Time.Run gives their scripts no Start or Update.
				CosmeticWaterItem water = Prefab<CosmeticWaterItem>(cosmetic, "WaterItem");
				water.waterColor = Child<Image>(water, "Color");
				cosmetic.waterPrefab = water.gameObject;

				CosmeticGlassItem glass = Prefab<CosmeticGlassItem>(cosmetic, "GlassItem");
				glass.glass = Child<Image>(glass, "Glass");
				glass.faceIcon = Child<Image>(glass, "Face");
				cosmetic.glassPrefab = glass.gameObject;

				CosmeticPencilItem pencil = Prefab<CosmeticPencilItem>(cosmetic, "PencilItem");
				pencil.pencilIcon = Child<Image>(pencil, "Pencil");
				pencil.inkColor = Child<Image>(pencil, "Ink");
				cosmetic.pencilPrefab = pencil.gameObject;

				Child<Button>(cosmetic, "Back").onClick.AddListener(cosmetic.Back);
			};
		}

		static GameObject Child(Component parent, string name)
		{
			// The object is made in the scene being loaded. Parenting it makes it a child rather
			// than a root, and it then takes its scene from its parent.
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		static T Child<T>(Component parent, string name) where T : Component, new()
		{
			return Child(parent, name).AddComponent<T>();
		}

		/// <summary>
		/// An item template, hidden as a prefab is: a price, the three state panels and a button that
		/// calls the item's OnClick.
		/// </summary>
		static T Prefab<T>(Component parent, string name) where T : MonoBehaviour, new()
		{
			T item = Child<T>(parent, name);
			item.gameObject.SetActive(false);
			// Reflection needs T to declare public fields named textPrice, panelLocked,
			// panelUnlocked and panelEquipped. The panel objects are named without the first five
			// letters, so "panelLocked" gives "Locked".
			typeof(T).GetField("textPrice").SetValue(item, Child<TextMeshProUGUI>(item, "Price"));
			foreach (string panel in new[] { "panelLocked", "panelUnlocked", "panelEquipped" })
			{
				typeof(T).GetField(panel).SetValue(item, Child(item, panel.Substring(5)));
			}
			// Binds the item's own parameterless OnClick. When Instantiate clones the template,
			// this listener is pointed at the clone, so each copy calls its own OnClick.
			item.gameObject.AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), item, "OnClick"));
			return item;
		}

		static IEnumerable<string> Scenes()
		{
			// Loaded scenes come in load order, then the objects kept across loads, such as the
			// singletons. This order fixes both the printout and the button numbers.
			return SceneManager.loaded.Append(SceneManager.dontDestroyOnLoad);
		}

		// Active objects of a scene, depth first, in the order they are printed.
		static IEnumerable<GameObject> Shown(string scene)
		{
			return SceneManager.GetRootGameObjects(scene).SelectMany(root => Shown(root.transform));
		}

		static IEnumerable<GameObject> Shown(Transform transform)
		{
			// An inactive object hides itself and its whole subtree, and children follow in the
			// order they were parented.
			if (!transform.gameObject.activeSelf) return Enumerable.Empty<GameObject>();
			return new[] { transform.gameObject }.Concat(transform.Cast<Transform>().SelectMany(Shown));
		}

		public static List<Button> Buttons()
		{
			return Scenes().SelectMany(Shown).Select(shown => shown.GetComponent<Button>()).Where(button => button != null).ToList();
		}

		static void Print()
		{
			List<Button> buttons = Buttons();
			foreach (string scene in Scenes())
			{
				Console.WriteLine("== " + scene);
				if (scene == "Game") Console.WriteLine("  playing " + GameController.levelClass + ", level " + GameController.level);
				foreach (GameObject shown in Shown(scene))
				{
					// A root prints at depth 1, two spaces in, and each ancestor adds two more
					// spaces.
					int depth = 1;
					for (Transform parent = shown.transform.parent; parent != null; parent = parent.parent) depth++;
					Console.WriteLine(new string(' ', 2 * depth) + Describe(shown, buttons));
				}
			}
		}

		static string Describe(GameObject shown, List<Button> buttons)
		{
			string line = shown.name;
			TextMeshProUGUI text = shown.GetComponent<TextMeshProUGUI>();
			if (text != null) line += " \"" + text.text + "\"";
			Image image = shown.GetComponent<Image>();
			if (image != null && image.sprite != null) line += " sprite " + image.sprite.name;
			// Each channel is scaled to 0-255, truncated and printed as two hex digits, so (0.2,
			// 0.2, 0.2) prints #333333 and the default white prints #FFFFFF.
			if (image != null) line += string.Format(" colour #{0:X2}{1:X2}{2:X2}", (int)(image.color.r * 255), (int)(image.color.g * 255), (int)(image.color.b * 255));
			CanvasGroup group = shown.GetComponent<CanvasGroup>();
			if (group != null) line += " alpha " + group.alpha.ToString("0.00");
			// Only a scale other than 1 is shown, for example while a scale tween runs.
			if (shown.transform.localScale.x != 1) line += " scale " + shown.transform.localScale.x.ToString("0.00");
			Button button = shown.GetComponent<Button>();
			// The number is the button's 1-based place in the list Print took.
			if (button != null) line += " [" + (buttons.IndexOf(button) + 1) + "]";
			return line;
		}
	}
}
