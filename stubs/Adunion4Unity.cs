// Stand-in for the Adunion4Unity banner ad plug-in: no ad network here; it prints the requests.
using UnityEngine;

public class Adunion4Unity {
	public static readonly Adunion4Unity Instance = new Adunion4Unity();

	public void preloadBannerAd(){
		Debug.Log("Adunion4Unity: banner preloaded");
	}

	public void showBannerAd(int position){
		Debug.Log("Adunion4Unity: banner shown at " + position);
	}
}
