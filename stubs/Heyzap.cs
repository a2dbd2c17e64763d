// Stand-in for the Heyzap ads SDK: no ad network here; an interstitial prints and tells its listener
// "show", then "hide".
using UnityEngine;

namespace Heyzap {
	public class HZInterstitialAd {
		public delegate void AdDisplayListener(string adState, string adTag);
		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener){
			listener = displayListener;
		}

		public static void Show(){
			Debug.Log("Heyzap: interstitial shown");
			if (listener != null){
				listener("show", "");
				listener("hide", "");
			}
		}
	}

	public class HZIncentivizedAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		public static void SetDisplayListener(AdDisplayListener displayListener){
		}
	}
}
