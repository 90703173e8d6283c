/*
 * Makes a WaitForSeconds that a coroutine yields to pause for that many seconds.
 */
using UnityEngine;

namespace Five
{
	public static class Wait
	{
		public static WaitForSeconds For(float seconds)
		{
			return new WaitForSeconds(seconds);
		}
	}
}
