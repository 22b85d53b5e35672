// Stand-in for the analytics service (Amplitude): prints each event with its data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static class Amplitude
{
	public static void LogEvent(string eventType, IDictionary<string, object> properties)
	{
		IEnumerable<string> pairs = (properties ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
		Console.WriteLine("Analytics: " + eventType + " {" + string.Join(", ", pairs) + "}");
	}
}
