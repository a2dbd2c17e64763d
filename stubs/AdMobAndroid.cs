// Stand-in for the AdMob Android plug-in: no ad network here; it prints the requests.
using UnityEngine;

public enum AdMobAndroidAd { phone320x50 }

public enum AdMobAdPlacement { BottomRight }

public static class AdMobAndroid {
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement){
		Debug.Log("AdMob: banner " + type + " created at " + placement);
	}

	public static void hideBanner(bool shouldHide){
		Debug.Log(shouldHide ? "AdMob: banner hidden" : "AdMob: banner shown");
	}
}
