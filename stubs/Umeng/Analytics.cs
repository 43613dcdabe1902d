// Plain stand-in for the Umeng analytics service (Umeng.Analytics, Umeng.GA): nothing is sent
// anywhere; each call is recorded in Analytics.Events (e.g. "Event:name:label") and printed with
// Debug.Log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
	/// <summary>
	/// Record is the single sink for both classes, so Events holds every call of Analytics and GA
	/// in call order and only grows.
	/// </summary>
	public class Analytics
	{
		public static readonly List<string> Events = new List<string>();

		protected static void Record(string entry)
		{
			Events.Add(entry);
			Debug.Log("Umeng " + entry);
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("Start:" + appKey + ":" + channelId); }
		public static void Event(string eventId) { Record("Event:" + eventId); }
		public static void Event(string eventId, string label) { Record("Event:" + eventId + ":" + label); }
		public static void Event(string eventId, Dictionary<string, string> attributes)
		{
			Record("Event:" + eventId + ":" + string.Join(",", attributes.Select(kv => kv.Key + "=" + kv.Value)));
		}
		public static void onPause() { Record("Pause"); }
		public static void onResume() { Record("Resume"); }
		public static void onKillProcess() { Record("KillProcess"); }
	}

	public class GA : Analytics
	{
		public enum PaySource { Source10 = 10 }
		public enum BonusSource { Source10 = 10 }

		public static void StartLevel(string level) { Record("StartLevel:" + level); }
		public static void FinishLevel(string level) { Record("FinishLevel:" + level); }
		public static void Pay(double cash, PaySource source, double coin) { Record("Pay:" + cash + ":" + source + ":" + coin); }
		public static void Bonus(double coin, BonusSource source) { Record("Bonus:" + coin + ":" + source); }
		public static void ProfileSignIn(string userId) { Record("SignIn:" + userId); }
		public static void Use(string item, int amount, double price) { Record("Use:" + item + ":" + amount + ":" + price); }
	}
}
