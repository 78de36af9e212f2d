// Plain stand-in for the video ad SDK (UnityEngine.Advertisements): a video shows only when the ledger
// has one ready (setting STANDIN_VIDEOS or a test); a shown video is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Videos ready to show (setting STANDIN_VIDEOS).</summary>
		internal static int Videos;

		static Advertisement() { int.TryParse(Environment.GetEnvironmentVariable("STANDIN_VIDEOS"), out Videos); }

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) { World.Print("[ads] Initialize(" + appId + ")"); }

		public static bool IsReady() { return Videos > 0; }

		public static void Show(string zoneId, ShowOptions options)
		{
			World.Print("[ads] Show(): " + (Videos > 0 ? "watched" : "none ready"));
			ShowResult result = ShowResult.Failed;
			if (Videos > 0) {
				Videos--;
				result = ShowResult.Finished;
			}
			options?.resultCallback?.Invoke(result);
		}
	}
}
