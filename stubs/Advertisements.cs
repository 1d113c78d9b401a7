// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad service is reached and no video plays:
// once initialised an ad is ready, and showing one reports it watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {

		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode){ initialized = true; }

		public static bool IsReady(){ return initialized; }

		public static void Show(ShowOptions options){
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
