// Stand-in for the ad network's rewarded video: no ad is shown, and every video is reported watched
// to the end.
using System;

namespace Ads
{
	public static class RewardedVideo
	{
		public static void Show(string placement, Action<bool> onClosed)
		{
			UnityEngine.Debug.Log("Rewarded video at " + placement + ": watched to the end");
			onClosed(true);
		}
	}
}
