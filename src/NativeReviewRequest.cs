using UnityEngine;

/// <summary>
/// Asks for a store review; here it opens the store page.
/// </summary>
public static class NativeReviewRequest
{
	public static void RequestReview()
	{
		Application.OpenURL("market://details?id=" + TrackedBundleVersion.bundleIdentifier);
	}
}
