using System;
using UnityEngine;
using DG.Tweening;

namespace Five
{
	/// <summary>
	/// A full-screen cover kept across scenes; it starts opaque, so the first screen fades in.
	/// </summary>
	public class PanelFade : Singleton<PanelFade>
	{
		const float duration = 0.25f;

		CanvasGroup canvasGroup;

		void Awake()
		{
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}

		/// <summary>
		/// The action runs once the screen is covered, so scene changes inside it are not seen.
		/// </summary>
		public static void Show(Action action)
		{
			Instance.canvasGroup.DOFade(1f, duration).OnComplete(action);
		}

		public static void Hide()
		{
			Instance.canvasGroup.DOFade(0f, duration);
		}
	}
}
