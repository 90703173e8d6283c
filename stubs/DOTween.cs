// Stand-in for DOTween (DG.Tweening): tweens of a CanvasGroup's alpha and a Transform's scale that
// advance with the engine's frames, with eases and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutBack
	}

	public class Tween
	{
		internal Component target;
		internal float from, to, duration, elapsed;
		internal Action<float> setter;
		/// <summary>
		/// Left unset, the ease is Linear and the tween moves evenly, unlike DOTween, whose default
		/// ease is OutQuad.
		/// </summary>
		internal Ease ease;
		internal Action onComplete;

		public Tween SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tween OnComplete(Action action)
		{
			onComplete = action;
			return this;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween To(Component target, float from, float to, float duration, Action<float> setter)
		{
			Tween tween = new Tween { target = target, from = from, to = to, duration = duration, setter = setter };
			tweens.Add(tween);
			return tween;
		}

		/// <summary>
		/// A tween whose target is destroyed is dropped, as DOTween's safe mode does.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.target.destroyed)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += deltaTime;
				float t = Math.Min(1f, tween.elapsed / tween.duration);
				if (tween.ease == Ease.OutBack)
				{
					t -= 1;
					t = t * t * (2.70158f * t + 1.70158f) + 1;
				}
				tween.setter(tween.from + (tween.to - tween.from) * t);
				if (tween.elapsed >= tween.duration)
				{
					tweens.Remove(tween);
					tween.onComplete?.Invoke();
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.To(target, target.alpha, endValue, duration, value => target.alpha = value);
		}

		public static Tween DOScale(this Transform target, float endValue, float duration)
		{
			return DOTween.To(target, target.localScale.x, endValue, duration, value => target.localScale = new Vector3(value, value, value));
		}
	}
}
