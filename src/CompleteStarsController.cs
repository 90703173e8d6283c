/*
 * Runs the pop-up shown when a level is completed and reports to its caller whether a rewarded ad
 * was watched. Start hides every element, fades the canvas in, then scales the stars, title and
 * buttons in one after another. The caller registers a callback with SetCallback; Back passes it
 * the watched flag and unloads the scene. WatchVideo sets watched only from the ad's completion
 * callback, so a direct call to Back reports false.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using Five;

namespace Water
{
	public class CompleteStarsController : SceneSingleton<CompleteStarsController>
	{
		Action<bool> callback;
		bool watched;

		public CanvasGroup canvasGroup;
		public RectTransform star1, star2, star3;
		public TextMeshProUGUI titleText;
		public Button buttonWatchVideo, buttonSkip;

		public void SetCallback(Action<bool> callback)
		{
			this.callback = callback;
		}

		IEnumerator Start()
		{
			star1.transform.localScale = Vector3.zero;
			star2.transform.localScale = Vector3.zero;
			star3.transform.localScale = Vector3.zero;
			titleText.transform.localScale = Vector3.zero;
			buttonWatchVideo.transform.localScale = Vector3.zero;
			buttonSkip.transform.localScale = Vector3.zero;

			canvasGroup.alpha = 0;
			canvasGroup.DOFade(1f, 0.2f);
			// Waits until the fade is at least 90% done before the pop-in starts.
			while (canvasGroup.alpha < 0.90f)
			{
				yield return null;
			}

			// Each star starts 0.05 s after the one before it; the title and both buttons then
			// follow at 0.10 s steps.
			star1.transform.DOScale(1, 0.33f).SetEase(Ease.OutBack);
			yield return Wait.For(0.05f);
			star2.transform.DOScale(1, 0.33f).SetEase(Ease.OutBack);
			yield return Wait.For(0.05f);
			star3.transform.DOScale(1, 0.33f).SetEase(Ease.OutBack);
			yield return Wait.For(0.10f);
			titleText.transform.DOScale(1, 0.33f).SetEase(Ease.OutBack);
			yield return Wait.For(0.10f);
			buttonWatchVideo.transform.DOScale(1, 0.33f).SetEase(Ease.OutBack);
			yield return Wait.For(0.10f);
			buttonSkip.transform.DOScale(1, 0.33f).SetEase(Ease.OutBack);
		}

		public void Back()
		{
			// Nothing is called when no callback was set, but the scene is unloaded either way.
			if (callback != null) callback(watched);
			SceneManager.UnloadSceneAsync("CompleteStars");
		}

		public void WatchVideo()
		{
			Singleton<AppController>.Instance.ShowRewardedAd(delegate
			{
				watched = true;
				this.Back();
			}, "complete_star");
		}
	}
}
