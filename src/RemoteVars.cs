using System.Collections.Generic;

namespace Five
{
	/// <summary>
	/// Remote settings: each value is registered with its built-in default, which holds until a
	/// remote value replaces it.
	/// </summary>
	public static class RemoteVars
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void Add(string group, string key, object defaultValue)
		{
			values[group + "." + key] = defaultValue;
		}

		public static T Get<T>(string group, string key)
		{
			object value;
			return values.TryGetValue(group + "." + key, out value) ? (T)value : default(T);
		}
	}
}
