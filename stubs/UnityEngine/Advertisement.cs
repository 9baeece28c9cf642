// Stand-in for the Unity engine's ads service: ready once initialised; a shown ad shows nothing and reports
// that it finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		internal static bool s_Initialized;

		public static void Initialize(string gameId) { s_Initialized = true; }
		public static bool IsReady() { return s_Initialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Print("[ad " + placementId + " shown]");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
