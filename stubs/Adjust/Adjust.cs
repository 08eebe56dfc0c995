// Stand-in for the Adjust analytics SDK: records the events and revenues it is asked to track; nothing is sent (ad/analytics services are not rebuilt).
using System.Collections.Generic;

/// <summary>
/// The SDK's static entry, in the global namespace as the SDK has it.
/// </summary>
public class Adjust
{
	public class Tracked
	{
		public string eventToken;
		public double cents;
		public Dictionary<string, string> parameters;
	}

	static readonly List<Tracked> tracked = new List<Tracked>();

	/// <summary>
	/// Everything tracked so far, in order.
	/// </summary>
	public static IList<Tracked> TrackedCalls { get { return tracked; } }

	public static void trackEvent(string eventToken, Dictionary<string, string> parameters = null)
	{
		tracked.Add(new Tracked { eventToken = eventToken, parameters = parameters });
		UnityEngine.Debug.Log("[Adjust] event " + eventToken);
	}

	public static void trackRevenue(double cents, string eventToken = null, Dictionary<string, string> parameters = null)
	{
		tracked.Add(new Tracked { eventToken = eventToken, cents = cents, parameters = parameters });
		UnityEngine.Debug.Log("[Adjust] revenue " + cents);
	}
}
