// Stand-in for the ad service, which can't be had here: always ready, and Show prints the
// placement instead of playing a video.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady (string placementId) => true;

		public static void Show (string placementId) {
			Console.WriteLine("ad " + placementId);
		}
	}
}
