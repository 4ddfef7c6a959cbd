// Stand-in for the Google Analytics plug-in (GoogleAnalytics.Client), written from the game's
// callers (AnalyticsManager): each hit writes one line.
using UnityEngine;

namespace GoogleAnalytics
{
	public static class Client
	{
		/// <summary>
		/// The hit is only written to the log here; nothing is sent to Google Analytics.
		/// </summary>
		public static void SendEventHit(string category, string action, string label)
		{
			Debug.Log("GoogleAnalytics.SendEventHit: category=" + category + ", action=" + action + ", label=" + label);
		}

		public static void SendEventHit(string category, string action, string label, int value)
		{
			Debug.Log("GoogleAnalytics.SendEventHit: category=" + category + ", action=" + action + ", label=" + label + ", value=" + value);
		}

		public static void SendTransactionHit(string transactionId, string affiliation, string currencyCode, double revenue, double tax, double shipping)
		{
			Debug.Log("GoogleAnalytics.SendTransactionHit: id=" + transactionId + ", affiliation=" + affiliation + ", currency=" + currencyCode
				+ ", revenue=" + revenue + ", tax=" + tax + ", shipping=" + shipping);
		}
	}
}
