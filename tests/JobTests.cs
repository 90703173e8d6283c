/*
 * Drives the app's screens headlessly. Each test starts from a wiped state, seeds PlayerPrefs,
 * steps to a screen with Program.Step, then taps buttons by GameObject name and advances simulated
 * time with Time.Run. It asserts on controller fields, loaded scenes, coins and captured console
 * output. The helpers find components, read the fade alpha and coins, and list a cosmetics panel's
 * items with their visible state panels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Five;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Water;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each job run through the screens as the host builds them, from a fresh main menu.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Collects console output once the constructor redirects it; tests search it for the
		/// unlock sound and the analytics line.
		/// </summary>
		readonly StringWriter output = new StringWriter();

		/// <summary>
		/// Runs before every test, and the order matters. Scenes are unloaded and prefs cleared
		/// before BuildScenes, so nothing from an earlier test survives. The console is redirected
		/// before Step, so output from the main menu is captured as well.
		/// </summary>
		public JobTests()
		{
			// Appending the dontDestroyOnLoad scene clears objects kept across loads too. ToArray
			// snapshots the names, so the loop doesn't enumerate the collection that the unloads
			// change.
			foreach (string scene in SceneManager.loaded.Append(SceneManager.dontDestroyOnLoad).ToArray())
			{
				SceneManager.UnloadSceneAsync(scene);
			}
			PlayerPrefs.DeleteAll();
			Console.SetOut(output);
			Program.BuildScenes();
			Program.Step("Main");
		}

		static T Find<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>
		/// First throws when no button has that name, which fails the test. The default of 2
		/// seconds lets fades finish; tests pass 0.1 to inspect state mid-fade.
		/// </summary>
		static void Tap(string name, float seconds = 2f)
		{
			EventSystem.current.Click(Program.Buttons().First(button => button.gameObject.name == name));
			Time.Run(seconds);
		}

		/// <summary>
		/// Tests expect 1 while the screen is covered after Game loads, and 0 once the main menu
		/// shows.
		/// </summary>
		static float FadeAlpha => Find<PanelFade>().GetComponent<CanvasGroup>().alpha;
		static int Coins => Singleton<AppController>.Instance.Coins;

		static List<dynamic> Items(RectTransform panel)
		{
			// Takes each child's first MonoBehaviour as dynamic, so fields like panelLocked or
			// textPrice are read without naming the item type.
			return panel.Cast<Transform>().Select(item => (dynamic)item.gameObject.GetComponent<MonoBehaviour>()).ToList();
		}

		// The names of the item's shown state panels: exactly one each.
		static string[] States(RectTransform panel)
		{
			// An item with no active panel yields "", and one with several yields a comma list, so
			// comparing with single names checks that exactly one panel is shown.
			return Items(panel).Select(item => string.Join(",", new GameObject[] { item.panelLocked, item.panelUnlocked, item.panelEquipped }.Where(shown => shown.activeSelf).Select(shown => shown.name))).ToArray();
		}

		[Fact]
		public void ChallengesShowProgress()
		{
			PlayerPrefs.SetInt("level_current_dont_drop", 4);
			PlayerPrefs.SetInt("level_current_turn_on", 16);
			PlayerPrefs.SetInt("level_stars_flip_1", 2);
			Program.Step("Challenges");

			ChallengesController challenges = Find<ChallengesController>();
			// Current level 4 shows 3 of 20 done; turn_on at 16 shows 15/15; flip shows its star
			// count.
			Assert.Equal("3/20", challenges.dontDropText.text);
			Assert.False(challenges.dontDropCompleted.gameObject.activeSelf);
			Assert.Equal("2", challenges.flipText.text);
			Assert.Equal("15/15", challenges.turnOnText.text);
		}

		[Fact]
		public void PlayingAFinishedChallengeWrapsToLevelOneAndLoadsGameUnderTheFade()
		{
			PlayerPrefs.SetInt("level_current_turn_on", 16);
			Program.Step("Challenges");

			// After 0.1 s Challenges is still loaded under the fade; 2 s later Game has replaced
			// it, and turn_on past its end wraps to level 1.
			Tap("PlayTurnMeOn", 0.1f);
			Assert.Equal(new[] { "Main", "Challenges" }, SceneManager.loaded);
			Time.Run(2f);
			Assert.Equal(new[] { "Main", "Game" }, SceneManager.loaded);
			Assert.Equal(("turn_on", 1), (GameController.levelClass, GameController.level));
			Assert.Equal(1f, FadeAlpha);
		}

		[Fact]
		public void PlayingAnUnfinishedChallengeKeepsItsLevel()
		{
			PlayerPrefs.SetInt("level_current_dont_drop", 4);
			Program.Step("Challenges");

			Tap("PlayDontDropMe");
			Assert.Equal(("dont_drop", 4), (GameController.levelClass, GameController.level));
		}

		[Fact]
		public void HomeIgnoresTapsDuringTheFadeThenShowsTheMainMenu()
		{
			Program.Step("Challenges");

			Tap("Home", 0.1f);
			// This tap lands 0.1 s into the Home fade while Challenges is still loaded, and it is
			// ignored.
			Tap("PlayDontDropMe");
			Assert.Equal(new[] { "Main" }, SceneManager.loaded);
			Assert.True(EventSystem.current.enabled);
			Assert.Equal(0f, FadeAlpha);
		}

		[Fact]
		public void CompleteStarsPopInAfterTheFadeAndReportSkipAndWatch()
		{
			List<bool> results = new List<bool>();
			SceneManager.LoadScene("CompleteStars", LoadSceneMode.Additive);
			CompleteStarsController stars = Find<CompleteStarsController>();
			stars.SetCallback(results.Add);
			// At 0.1 s star1 is still at scale 0; at 0.3 s it is growing while Skip stays hidden;
			// by 2.3 s Skip is at full scale to 3 decimals.
			Time.Run(0.1f);
			Assert.Equal(0f, stars.star1.localScale.x);
			Time.Run(0.2f);
			Assert.True(stars.star1.localScale.x > 0 && stars.buttonSkip.transform.localScale.x == 0);
			Time.Run(2f);
			Assert.Equal(1f, stars.buttonSkip.transform.localScale.x, 3);

			Tap("Skip");
			SceneManager.LoadScene("CompleteStars", LoadSceneMode.Additive);
			Find<CompleteStarsController>().SetCallback(results.Add);
			Time.Run(2f);
			Tap("WatchVideo");
			// Skip reports false and WatchVideo reports true, and each closes its scene.
			Assert.Equal(new[] { false, true }, results);
			Assert.Equal(new[] { "Main" }, SceneManager.loaded);
		}

		[Fact]
		public void CosmeticsListEveryItemInOneState()
		{
			Program.Step("Cosmetic");

			CosmeticController cosmetic = Find<CosmeticController>();
			Assert.Equal(new[] { "Equipped", "Locked", "Locked" }, States(cosmetic.panelWater));
			Assert.Equal(new[] { "Equipped", "Locked", "Locked" }, States(cosmetic.panelGlass));
			Assert.Equal(new[] { "Equipped", "Locked", "Locked" }, States(cosmetic.panelPencil));
			CosmeticGlassItem tall = Items(cosmetic.panelGlass)[2];
			Assert.Equal(("tall", "grin", Cosmetics.allGlasses[2].color), (tall.glass.sprite.name, tall.faceIcon.sprite.name, tall.glass.color));
			CosmeticPencilItem crayon = Items(cosmetic.panelPencil)[1];
			Assert.Equal(("crayon", Cosmetics.allPencils[1].inkColor), (crayon.pencilIcon.sprite.name, crayon.inkColor.color));
			Assert.Equal(Cosmetics.allWaters[2].color, ((CosmeticWaterItem)Items(cosmetic.panelWater)[2]).waterColor.color);
		}

		[Fact]
		public void BuyingPaysUnlocksAndEquipsAndAnOwnedItemIsOnlyEquipped()
		{
			PlayerPrefs.SetInt("coins", 300);
			Program.Step("Cosmetic");

			// The assertions match numbers 1–9 to the water, glass and pencil items in order; 2 is
			// the 100-coin water, so 300 drops to 200.
			Program.Step("2");
			Assert.Equal(200, Coins);
			Assert.Equal(new[] { "Unlocked", "Equipped", "Locked" }, States(Find<CosmeticController>().panelWater));
			Assert.Contains("AudioSource plays unlock", output.ToString());
			Assert.Matches("player.unlockCosmetic time=[^,]+, cosmetic_id=watergreen, cosmetic_type=water, cosmetic_price=100", output.ToString());

			// Item 1 is already owned, so it is equipped without any charge.
			Program.Step("1");
			Assert.Equal(200, Coins);
			Assert.Equal(new[] { "Equipped", "Unlocked", "Locked" }, States(Find<CosmeticController>().panelWater));
		}

		[Fact]
		public void TooFewCoinsOpenTheShopInsteadOfBuying()
		{
			PlayerPrefs.SetInt("coins", 300);
			Program.Step("Cosmetic");

			// Item 6 costs 400, more than 300, so the shop opens over Cosmetic.
			Program.Step("6");
			Assert.Equal(new[] { "Main", "Cosmetic", "Shop" }, SceneManager.loaded);
			Assert.Equal(300, Coins);
			Assert.Equal(new[] { "Equipped", "Locked", "Locked" }, States(Find<CosmeticController>().panelGlass));
		}

		[Fact]
		public void BackShowsTheEquippedCosmeticsOnTheMainMenu()
		{
			// 1000 covers 250 + 200 + 300 for items 3, 5 and 9.
			PlayerPrefs.SetInt("coins", 1000);
			Program.Step("Cosmetic");
			Program.Step("3");
			Program.Step("5");
			Program.Step("9");

			Tap("Back");
			Assert.Equal(new[] { "Main" }, SceneManager.loaded);
			MainController main = Find<MainController>();
			Assert.Equal(Cosmetics.allWaters[2].color, main.water.color);
			Assert.Equal(("mug", "happy", Cosmetics.allGlasses[1].color), (main.glass.sprite.name, main.glassFace.sprite.name, main.glass.color));
			Assert.Equal(("marker", Cosmetics.allPencils[2].inkColor), (main.pencil.sprite.name, main.pencilInk.color));
			Assert.Equal(0f, FadeAlpha);
		}

		[Fact]
		public void PricesAreTheRegisteredRemoteDefaultsAndFreeItemsCostNothing()
		{
			Program.Step("Cosmetic");

			CosmeticController cosmetic = Find<CosmeticController>();
			IEnumerable<dynamic> items = Items(cosmetic.panelWater).Concat(Items(cosmetic.panelGlass)).Concat(Items(cosmetic.panelPencil));
			// The first item in each list is free and shows "0".
			Assert.Equal(new[] { "0", "100", "250", "0", "200", "400", "0", "150", "300" }, items.Select(item => (string)item.textPrice.text));
			Assert.Equal(200, RemoteVars.Get<int>("cosmetic_glass", "glassmug"));
		}
	}
}
