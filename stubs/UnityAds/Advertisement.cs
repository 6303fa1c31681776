// Stand-in for the Unity Ads service (UnityEngine.Advertisements): every placement is ready,
// and a video shown is reported and watched to its end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady(string placementId){ return true; }

		public static void Show(string placementId, ShowOptions options){
			Engine.Report("ad " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
