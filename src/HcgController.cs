/*
 * Turns all taps off or on through the current EventSystem's enabled flag, which Click checks.
 */
using Five;
using UnityEngine.EventSystems;

namespace Hcg
{
	public class HcgController : Singleton<HcgController>
	{
		public void DisableInput()
		{
			EventSystem.current.enabled = false;
		}

		public void EnableInput()
		{
			EventSystem.current.enabled = true;
		}
	}
}
