// Stand-in for the rewarded-video ad SDK: a video that is ready and, when shown, reports that it
// was watched. Setting AD_RESULT=skipped makes it report an incomplete video, AD_RESULT=unavailable
// makes it report that none is ready.
using System;
using UnityEngine;

namespace HeyzapAds
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		/// <summary>"watched", "skipped" or "unavailable".</summary>
		public static string Result = Environment.GetEnvironmentVariable("AD_RESULT") ?? "watched";
		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

		public static bool IsAvailable() { return Result != "unavailable"; }

		public static void Show()
		{
			Engine.Print("ad: rewarded video " + (IsAvailable() ? Result : "not ready"));
			if (listener == null) return;
			if (!IsAvailable()) listener("show_failed", "default");
			else listener(Result == "watched" ? "incentivized_result_complete" : "incentivized_result_incomplete", "default");
		}
	}
}
