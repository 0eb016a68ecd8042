// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are recorded in a list and printed, nothing is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class Analytics
	{
		// Every event since the last Host.Reset: its name and a copy of its data.
		public static readonly List<(string name, Dictionary<string, object> data)> events = new List<(string name, Dictionary<string, object> data)>();

		static Analytics()
		{
			Host.onReset += () => events.Clear();
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Dictionary<string, object> copy = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
			events.Add((customEventName, copy));

			StringBuilder text = new StringBuilder("Analytics: ").Append(customEventName).Append(" {");
			bool first = true;
			foreach (KeyValuePair<string, object> pair in copy)
			{
				if (!first)
					text.Append(", ");
				first = false;
				text.Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			text.Append('}');
			Debug.Log(text.ToString());
			return AnalyticsResult.Ok;
		}
	}
}
