// Stand-in for the ad service: prints each ad that the phone would show. The banner shows only once
// created and until destroyed; an interstitial shows once for each request.
using System;

public static class MopubScript {

	private static bool bannerCreated;
	private static bool interstitialRequested;

	public static void CreateBanner () {
		bannerCreated = true;
	}

	public static void ShowBanner () {
		if (bannerCreated)
			Console.WriteLine ("ad: banner shown");
	}

	public static void DestroyBanner () {
		if (bannerCreated)
			Console.WriteLine ("ad: banner destroyed");
		bannerCreated = false;
	}

	public static void RequestInterstitialAd () {
		interstitialRequested = true;
	}

	public static void showInterstitialAd () {
		if (interstitialRequested)
			Console.WriteLine ("ad: interstitial shown");
		interstitialRequested = false;
	}
}
