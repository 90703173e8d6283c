using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Five;
using Ads;

namespace Water
{
	/// <summary>
	/// Kept across scenes: the progress of each challenge and the coins, both saved in PlayerPrefs,
	/// the shop and the rewarded ads.
	/// </summary>
	public class AppController : Singleton<AppController>
	{
		// The flip challenge is one level, played for its stars.
		static readonly Dictionary<string, int> levelCounts = new Dictionary<string, int>
		{
			{ "dont_drop", 20 },
			{ "flip", 1 },
			{ "turn_on", 15 }
		};

		public int Coins
		{
			get { return PlayerPrefs.GetInt("coins"); }
		}

		public void AddCoins(int amount, string source)
		{
			PlayerPrefs.SetInt("coins", Coins + amount);
			Singleton<Tracker>.Instance.Log("player.coins", Tracker.PayloadBasic(),
				new Dictionary<string, object> { { "amount", amount }, { "source", source } });
		}

		/// <summary>
		/// The next level to play, from 1; past the level count once the challenge is finished.
		/// </summary>
		public int GetLevelCurrent(string levelClass)
		{
			return PlayerPrefs.GetInt("level_current_" + levelClass, 1);
		}

		public int GetLevelCount(string levelClass)
		{
			return levelCounts[levelClass];
		}

		public bool IsChallengeCompleted(string levelClass)
		{
			return GetLevelCurrent(levelClass) > GetLevelCount(levelClass);
		}

		/// <summary>
		/// Saved by the Game scene; 0 until the level is played.
		/// </summary>
		public int GetLevelStars(string levelClass, int level)
		{
			return PlayerPrefs.GetInt("level_stars_" + levelClass + "_" + level);
		}

		public void ChooseLevel(string levelClass, int level)
		{
			PlayerPrefs.SetInt("level_current_" + levelClass, level);
		}

		public void OpenShop()
		{
			SceneManager.LoadScene("Shop", LoadSceneMode.Additive);
		}

		/// <summary>
		/// The action is the reward, so it runs only when the video was watched to the end.
		/// </summary>
		public void ShowRewardedAd(Action action, string placement)
		{
			RewardedVideo.Show(placement, delegate (bool watched)
			{
				if (watched) action();
			});
		}

		public static Dictionary<string, object> PayloadCosmetic(string id, string type, int price)
		{
			return new Dictionary<string, object> { { "cosmetic_id", id }, { "cosmetic_type", type }, { "cosmetic_price", price } };
		}
	}
}
