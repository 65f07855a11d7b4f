// Stand-in for the AdMob Android plug-in (an ad service): the banner is only reported, in the Android build.
#if UNITY_ANDROID
using System;

public enum AdMobAndroidAd { BANNER }

public enum AdMobAdPlacement { BOTTOM_CENTER }

public static class AdMobAndroid {
	public static void init(string publisherId) {
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) {
		Console.WriteLine("ad banner shown");
	}

	public static void destroyBanner() {
		Console.WriteLine("ad banner removed");
	}
}
#endif
