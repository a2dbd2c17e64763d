/*
 * Runs the game's ads from static methods that any script can call. On Awake it registers display
 * listeners for interstitial and incentivized ads, reads the saved ad-removal flag, and creates a
 * banner. Full-screen ads are rate-limited by real time since startup. They are split between the
 * LDAD plugin and the Heyzap interstitial using a per-launch first-ad flag and a countdown saved
 * in PlayerPrefs. The banner methods share the static bannerShowed flag. adVersion picks between
 * the Adunion4Unity banner and the AdMob banner.
 */
using UnityEngine;

/// <summary>
/// LeTang is the default build; GooglePlay is the build with AdMob and the Google Play store.
/// </summary>
public enum Version
{
	LeTang,
	GooglePlay,
}

public class AD : MonoBehaviour {
	/// <summary>
	/// bannerShowed becomes true after a create or show and false after a hide, so repeated calls
	/// in the same direction do nothing.
	/// </summary>
	public static bool bannerShowed, hideAdmob;
	public static bool removeAD;
	static bool firstAdShown;

	static bool appsponsorWork = true;

	public static Version adVersion = Version.LeTang;
	/// <summary>
	/// lastShowingTime starts at -16 so the first request passes the 15-second gate at once: at
	/// startup, 0 - (-16) = 16, which is greater than 15.
	/// </summary>
	static float intervalTime = 15, lastShowingTime = -16f;	//time interval for two full screen Ad

	// Use this for initialization
	void Awake(){
		PrepareHeyzapDelegate();
		
		// The flag is read before the debug reset below, so in debugging the current session still
		// uses the stored value and the reset only takes effect on the next launch.
		removeAD = PlayerPrefs.GetInt("RemoveAD", 0) == 0 ? false : true;
		if(DataManager.debugging){
			PlayerPrefs.SetInt("RemoveAD", 0);
		}
		
		CreateADBanner();
	}

	//delegate for Heyzap Ad
	void PrepareHeyzapDelegate(){
		// Clearing ExitGame at startup stops a value of 1 left over from an earlier session from
		// quitting the app on the first interstitial event.
		PlayerPrefs.SetInt("ExitGame", 0);
		Heyzap.HZInterstitialAd.AdDisplayListener interstitialListener = 
			delegate(string adState, string adTag) { 
			if ( adState.Equals("show") ) {}
			// While ExitGame is 1, the hide, click, failed and fetched_failed events all quit the
			// app, so quitting waits until the interstitial has finished or failed.
			if ( adState.Equals("hide") ){
				if( PlayerPrefs.GetInt("ExitGame",0) == 1 ){
					Application.Quit ();
				}
			}
			
			if ( adState.Equals("click") ){
				if( PlayerPrefs.GetInt("ExitGame",0) == 1 ){
					Application.Quit ();
				}
			}
			
			if ( adState.Equals("failed") ){
				if( PlayerPrefs.GetInt("ExitGame",0) == 1 ){
					Application.Quit ();
				}
			}
			
			if ( adState.Equals("available") ) {}
			
			if ( adState.Equals("fetched_failed") ){ 
				if( PlayerPrefs.GetInt("ExitGame",0) == 1 ){
					Application.Quit ();
				}
			}
			if ( adState.Equals("audio_starting") ) {}
			if ( adState.Equals("audio_finished") ) {}
		};
		Heyzap.HZInterstitialAd.SetDisplayListener( interstitialListener );
		
		Heyzap.HZIncentivizedAd.AdDisplayListener incentivizedListener = 
			delegate(string adState, string adTag) { 
			if ( adState.Equals("show") ) {}
			if ( adState.Equals("hide") ){}
			
			if ( adState.Equals("click") ){}
			
			if ( adState.Equals("failed") ){}
			
			if ( adState.Equals("available") ) {}
			
			if ( adState.Equals("fetched_failed") ){} 
			
			if ( adState.Equals("incentivized_result_complete") ){}
			
			if ( adState.Equals("incentivized_result_incomplete") ){}
			
		};
		Heyzap.HZIncentivizedAd.SetDisplayListener( incentivizedListener );
	}

	public static void ShowFullScreenAD(){
		if( ((Time.realtimeSinceStartup - lastShowingTime) > intervalTime) 
		   && (!removeAD) ){	//if no remove ad
			GA.API.Design.NewEvent("AD:ShowFullScreenAD");
			
			print ("__________Show Full Screen AD__________");
			
			lastShowingTime = Time.realtimeSinceStartup;
			// firstAdShown is static and not saved, so the first ad of every launch goes to LDAD.
			// After that the saved counter, which defaults to 4, runs 4→3→2→1→0 over four
			// interstitials, and the fifth call resets it to 4 and goes to LDAD.
			if (firstAdShown){
				int LDADCounter = PlayerPrefs.GetInt("LDADCounter", 4);
				if (LDADCounter <= 0){
					PlayerPrefs.SetInt("LDADCounter", 4);
					ShowLDADFullScreenAD();
				}else{
					LDADCounter--;
					PlayerPrefs.SetInt("LDADCounter", LDADCounter);
					ShowFirstFullScreenAD();
				}
			}else{
				firstAdShown = true;
				ShowLDADFullScreenAD();
			}
		}
	}

	static void ShowLDADFullScreenAD(){
		if(LDADPlugin.Instance != null){
			LDADPlugin.Instance.DoShow();
		}else{
			Debug.Log ("LDAD Not Found");
		}
	}

	public static void ShowFirstFullScreenAD(){
		ShowSecondFullScreenAD();
	}

	public static void ShowSecondFullScreenAD(){
		Heyzap.HZInterstitialAd.Show();
		GA.API.Design.NewEvent("ShowSecondFullScreenAD");
		
		// Because this also sets the clock, calling it directly restarts the 15-second interval as
		// well.
		lastShowingTime = Time.realtimeSinceStartup;
		print ("Show second full screen AD");
	}

	public static void CreateADBanner(){
		//if admob banner has been removed, not create, and vice verca
		if(!bannerShowed && !removeAD){
			if(adVersion == Version.LeTang){
				print ("Create lt Banner ad");
				Adunion4Unity.Instance.preloadBannerAd();
				Adunion4Unity.Instance.showBannerAd(8);
			}
			else{
				AdMobAndroid.createBanner (AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomRight);
				print ("Banner AD shown");
			}
			bannerShowed = true;
		}
	}

	public static void ShowADBanner(){
		//if admob banner has been removed, not create, and vice verca
		if(!bannerShowed && !removeAD){
			if(adVersion == Version.LeTang){
				print ("Show lt Banner ad");
				try{
					Adunion4Unity.Instance.preloadBannerAd();
					Adunion4Unity.Instance.showBannerAd(8);
				}catch{
					Debug.Log ("LT B ads fail");
				}
			}
			if (adVersion != Version.LeTang){
				// For the non-LeTang build this unhides the banner made by CreateADBanner rather
				// than creating a new one.
				AdMobAndroid.hideBanner (false);
			}
			// This is set even when the LeTang call threw and was caught.
			bannerShowed = true;
		}
	}

	public static void HideADBanner(){
		if(bannerShowed){
			if( adVersion != Version.LeTang ) {
				AdMobAndroid.hideBanner (true);
			}
			if( adVersion == Version.LeTang) {
			}
			bannerShowed = false;
		}
	}

	void OnEnable()
	{

	}
	void OnDisable()
	{

	}
	
	public void HandleDidFailToLoad (string message) {
		print("HandleDidFailToLoad event received with message:");
		print(message);
		GA.API.Design.NewEvent("AD:AppSponsor_Failed");
		// HandleDidCacheInterstitial sets this flag back to true.
		appsponsorWork = false;
	}
	
	public void HandleDidCacheInterstitial () {
		print("HandleDidCacheInterstitial event received");
		GA.API.Design.NewEvent("AD:AppSponsor_Successed");
		appsponsorWork = true;
	}
}
