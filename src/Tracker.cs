using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Five
{
	/// <summary>
	/// Analytics: an event is logged with its payloads merged into one.
	/// </summary>
	public class Tracker : Singleton<Tracker>
	{
		public void Log(string name, params Dictionary<string, object>[] payloads)
		{
			Dictionary<string, object> merged = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> pair in payloads.SelectMany(payload => payload))
			{
				merged[pair.Key] = pair.Value;
			}
			Debug.Log(name + " " + string.Join(", ", merged.Select(pair => pair.Key + "=" + pair.Value)));
		}

		/// <summary>
		/// What every event carries.
		/// </summary>
		public static Dictionary<string, object> PayloadBasic()
		{
			return new Dictionary<string, object> { { "time", DateTime.UtcNow.ToString("o") } };
		}
	}
}
